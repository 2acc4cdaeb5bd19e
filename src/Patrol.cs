/*
 * Drives an enemy on a NavMeshAgent that patrols waypoints, chases the player once they come
 * within StartChaseDistance, attacks within AttackRange and goes back to patrolling once the
 * player is beyond LoseDistance. Each physics step, FixedUpdate first applies state transitions in
 * a fixed order (Idle, Run, Chase, Attack), then FindState carries out the movement for whatever
 * state results. AIState, destPoint and the agent's speed are shared between these methods, with
 * 2.5 used for patrolling and 8 for chasing. OnHit subtracts damage, and on death it stops the
 * loop by setting isDead and removing the agent, animator and this component.
 */
using UnityEngine;
using UnityEngine.AI;

public class Patrol : MonoBehaviour
{
    public enum State
    {
        Idle,
        walk,
        Run,
        Attack,
        Die,
        Chase,
        Retrieve
    }

    public enum EnemyType
    {
        Melee,
        Range
    }

    public GameObject Explosionpos;
    public GunScript gunscript;
    /// <summary>
    /// Waypoints are visited in array order and the route wraps around; an empty array means the
    /// enemy never gets a patrol destination.
    /// </summary>
    public Transform[] points;
    /// <summary>
    /// Index of the next waypoint to head for; it has to stay between 0 and points.Length - 1 or
    /// GotoNextPoint indexes out of range.
    /// </summary>
    public int destPoint = 0;
    /// <summary>
    /// Each OnHit removes 30, so from 100 the enemy dies on the fourth hit (70, 40, 10, -20).
    /// </summary>
    public int health=100;
    private NavMeshAgent agent;
    public float StartChaseDistance;
    public float LoseDistance;
    public float AttackRange;
    
    public EnemyType enemytype;
    public State AIState;

    /// <summary>
    /// Once set by OnHit, FixedUpdate skips all AI logic.
    /// </summary>
    bool isDead;

    void Start()
    {
        agent = GetComponent<NavMeshAgent>();

        // Disabling auto-braking allows for continuous movement
        // between points (ie, the agent doesn't slow down as it
        // approaches a destination point).
        agent.autoBraking = false;
        agent.speed = 2.5f;
    }

    /// <summary>
    /// Sends the agent to the current waypoint, then advances the index; with 3 points the index
    /// goes 0, 1, 2, 0.
    /// </summary>
    void GotoNextPoint()
    {
        // Returns if no points have been set up
        if (points.Length == 0)
            return;

        // Set the agent to go to the currently selected destination.
        agent.destination = points[destPoint].position;

        // Choose the next point in the array as the destination,
        // cycling to the start if necessary.
        destPoint = (destPoint + 1) % points.Length;
    }
    private void FixedUpdate()
    {

       
        if (!isDead)
        {
            // All state logic waits for a player to exist, because every distance check reads its
            // position.
            if (AllRef.levelmanager.PlayerMain != null)
            {
                if (AIState == State.Idle)
                {
                    AIState = State.Run;
                }
                else if (AIState == State.Run)
                {
                    // The else-if keeps Idle to Run and Run to Chase in separate steps, so a
                    // freshly idle enemy patrols for at least one step before it can chase.
                    if (Vector3.Distance(transform.position, AllRef.levelmanager.PlayerMain.transform.position) < StartChaseDistance)
                    {
                        AIState = State.Chase;
                        agent.speed = 8;
                    }
                }

                // chase
                if (AIState == State.Chase)
                {
                    if (Vector3.Distance(transform.position, AllRef.levelmanager.PlayerMain.transform.position) > LoseDistance)
                    {
                        GotoNextPoint();
                        agent.speed = 2.5f;
                        AIState = State.Run;
                    }
                    else if (Vector3.Distance(transform.position, AllRef.levelmanager.PlayerMain.transform.position) < AttackRange)
                    {
                        // If the player is already dead, the enemy goes back to patrolling instead
                        // of attacking.
                        if (GM.Instance.isPlayerDead == false)
                        {
                            AIState = State.Attack;
                            agent.Stop();
                            GetComponent<Animator>().SetBool("Shoot", true);
                            GetComponent<Animator>().SetBool("Walk", false);
                            GetComponent<Rigidbody>().drag = 5;
                            GetComponent<Animator>().SetBool("Run", false);
                        }
                        else
                        {
                            GotoNextPoint();
                            agent.speed = 2.5f;
                            AIState = State.Run;
                        }
                    }
                }

                // attack

                if (AIState == State.Attack)
                {
                    if (Vector3.Distance(transform.position, AllRef.levelmanager.PlayerMain.transform.position) < AttackRange)
                    {
                        if (enemytype == EnemyType.Melee)
                        {
                            MeleeAttacks();
                        }
                        else
                        {
                            RangeAttacks();
                        }
                    }
                    else if (Vector3.Distance(transform.position, AllRef.levelmanager.PlayerMain.transform.position) > AttackRange + 1)
                    {
                        AIState = State.Chase;
                        GetComponent<Animator>().SetBool("Shoot", false);
                        GetComponent<Animator>().SetBool("Run", true);
                        GetComponent<Rigidbody>().drag = 0.05f;
                        agent.Resume();
                        Chase();
                    }
                }
                FindState();
            }
        }
    }

    public void FindState()
    {
        // Idle and Attack have no per-step movement; Attack is handled entirely in FixedUpdate.
        switch (AIState)
        {
            case State.Run:
                {
                    // Choose the next destination point when the agent gets
                    // close to the current one.
                    if (!agent.pathPending && agent.remainingDistance < 0.5f)
                    {
                        GetComponent<Animator>().SetBool("Walk", true);
                        GetComponent<Animator>().SetBool("Run", false);
                        transform.LookAt(null);
                        GotoNextPoint();
                    }
                }
                break;

            case State.Chase:
                {
                    Chase();
                }
                break;

            case State.Retrieve:
                {
                    Retrieve();
                }
                break;
        }
    }
    /// <summary>
    /// Re-targets the player's current position each call, so the path follows a moving player.
    /// </summary>
    public void Chase()
    {
        GetComponent<Animator>().SetBool("Walk", false);
        GetComponent<Animator>().SetBool("Run", true);
        agent.destination = AllRef.levelmanager.PlayerMain.transform.position;
    }
    public void Retrieve()
    {
        GotoNextPoint();
    }
    public void MeleeAttacks()
    {

    }

    public void RangeAttacks()
    {
        transform.LookAt(AllRef.levelmanager.PlayerMain.transform);
        if (GM.Instance.isPlayerDead == false)
        {
            gunscript.Shoot();
        }
    }
    /// <summary>
    /// Plays the hit animation on every hit; the GameObject is destroyed 5 seconds after death.
    /// </summary>
    public void OnHit()
    {
        GetComponent<Animator>().SetTrigger("OnHit");
        health -= 30;
        if(health<=0)
        {
            isDead = true;
            Destroy(GetComponent<NavMeshAgent>());
            Destroy(GetComponent<Patrol>());
            Destroy(GetComponent<Animator>());
            Debug.LogError("hideeee");
            Destroy(gameObject, 5);
        }
    }
}
