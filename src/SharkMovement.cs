/*
 * Drives an enemy that wanders the NavMesh until the player, taken from LevelManager.PlayerMain,
 * comes within distanceToChase. It then turns off the agent and steers its Rigidbody straight at
 * the player. Each FixedUpdate first picks the movement mode, then fires the GunScript while
 * attackPoint is within 40 units of the player. Touching an object tagged "Player" ends the enemy:
 * it stops its own movement, shooting and collider, blows itself and its Parts apart, spawns
 * Explosion, drops its minimap item and asks LevelManager to check the level.
 */
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.SceneManagement;
using DraraTix_Developer;

public class SharkMovement : SingletonPattern<SharkMovement>
{

    public GameObject Chopper;

    private Animator sharkAnimator;
    public GameObject attackPoint;
    /// <summary>
    /// Speed in units per second, written straight into the Rigidbody velocity while chasing.
    /// </summary>
    public float chaseSpeed=2;
    public float turnSpeed=5;
    /// <summary>
    /// Player distance below which chasing replaces wandering.
    /// </summary>
    public float distanceToChase;

    private Vector3 direction;
    Rigidbody sharkRb;

    NavMeshAgent nav;

    Quaternion newrotation;

    AudioSource PlaceDestruction;
    public AudioClip BlashSound;

    public  GameObject Explosion;
    public GameObject[] Parts; 
  

    // Use this for initialization
    void Start()
    {

        sharkRb = GetComponentInChildren<Rigidbody>();
        nav = GetComponentInChildren<NavMeshAgent>();
        sharkAnimator = GetComponentInChildren<Animator>();

        // Needs a direct child named attackPoint; this replaces any value set in the Inspector.
        attackPoint = transform.Find("attackPoint").gameObject;
        
        PlaceDestruction = this.GetComponent<AudioSource>();

    }

    private void OnEnable()
    {

        // Read on every enable, so a re-enabled enemy targets the current player.
        Chopper = LevelManager.Instance.PlayerMain;
        
    }

    void FixedUpdate()
    {
        
        checkDestination();
        SharkAttack();
        
    }


    void checkDestination()
    {

        // With distanceToChase 30, a player 25 away means a direct chase, while at 35 the NavMesh
        // agent wanders.
        if(Vector3.Distance(Chopper.transform.position, this.gameObject.transform.position )<distanceToChase)
        {
            nav.enabled = false;
            chasePlayer();
        }
        else
        {
            nav.enabled = true;
            // Keeps the current wander target until the agent is inside stoppingDistance, and only
            // then picks a new one.
            if (nav.hasPath && nav.remainingDistance >= nav.stoppingDistance)
                return;
          
            // A random point within 100 units, then snapped to the nearest NavMesh point within
            // 100 units.
            var randomDirection = Random.insideUnitSphere * 100f;
            randomDirection += this.gameObject.transform.position;

            NavMeshHit hit;
            NavMesh.SamplePosition(randomDirection, out hit, 100f, NavMesh.AllAreas);
        
            Vector3 finalPos = hit.position;
        
            if (nav != null)
                nav.SetDestination(finalPos);
        }
   
    }




    void chasePlayer()
    {

        // Only an exact overlap stops the chase, damping velocity to 2% for that step.
        if (Vector3.Distance(transform.position, Chopper.transform.position) <= 0)
        {

            Debug.Log("stop");
            sharkRb.velocity *= (0.02f);
            return;
        }

        direction = Chopper.transform.position - transform.position;
        direction = direction.normalized;

        newrotation = Quaternion.LookRotation(direction);

        // Velocity is set, not a force, so chaseSpeed 2 gives 2 units per second toward the player
        // regardless of mass.
        sharkRb.velocity = direction * chaseSpeed;

        // In FixedUpdate deltaTime is the fixed step; with 0.02 and turnSpeed 5 each step turns a
        // tenth of the remaining angle.
        transform.rotation = Quaternion.Slerp(transform.rotation, newrotation, Time.deltaTime * turnSpeed);



    }
    void SharkAttack()
    {
        // Measured from attackPoint, not the body; LookAt snaps facing over the slerp, and Shoot
        // runs every physics step while in range.
        if (Vector3.Distance(attackPoint.transform.position, Chopper.transform.position) <= 40)
        {
            transform.LookAt(Chopper.transform);

            GetComponent<GunScript>().Shoot();
            // Attack Player here
        }
        else
        {

        }
    }

    private void OnCollisionEnter(Collision Collide)
    {
       
        if(Collide.collider.tag=="Player")
        {
           

           Collide.transform.GetComponent<Animator>().SetTrigger("JumpAttack");
            // Disabling this script stops FixedUpdate, ending chase and attack, and a
            // non-kinematic body lets the explosion force move it.
            GetComponent<NavMeshAgent>().enabled = false;
            GetComponent<Rigidbody>().isKinematic = false;
            GetComponent<SharkMovement>().enabled = false;
            GetComponent<GunScript>().enabled = false;
            // Force 10 from its own position, radius 4, upward modifier 20, applied as an impulse.
            GetComponent<Rigidbody>().AddExplosionForce(10f, transform.position, 4f, 20, ForceMode.Impulse);
            GetComponent<BoxCollider>().enabled = false;
            Instantiate(Explosion, transform);
            GetComponent<bl_MiniMapItem>().DestroyItem(true);

            LevelManager.Instance.OnLevelCheck();
         
            for(int i=0;i<Parts.Length;i++)
            {
                Parts[i].GetComponent<Animator>().enabled = false;
                // Each part is unparented so it flies free of the body, and it needs its own
                // Animator and Rigidbody.
                Parts[i].transform.parent = null;
                Parts[i].GetComponent<Rigidbody>().isKinematic = false;
                Parts[i].GetComponent<Rigidbody>().AddExplosionForce(10f, transform.position, 4f, 20, ForceMode.Impulse);

            }
        }
      
    }

}
