/*
 * Makes a NavMesh agent follow a target object and keeps its walk animation in step with its
 * movement. The destination is re-set every frame so a moving target is tracked. Once the
 * straight-line distance is within the agent's stoppingDistance, the agent halts and Walk turns
 * off.
 */
using UnityEngine;

public class HorseAI : MonoBehaviour {

    public GameObject destination;    

    void Start()
    {
        gameObject.GetComponent<UnityEngine.AI.NavMeshAgent>().SetDestination(destination.transform.position);
        gameObject.GetComponent<Animator>().SetBool("Walk", true);
    }

    void Update () {
        gameObject.GetComponent<UnityEngine.AI.NavMeshAgent>().SetDestination(destination.transform.position);
        float Dis = Vector3.Distance(destination.transform.position, transform.position);

        if (gameObject.GetComponent<UnityEngine.AI.NavMeshAgent>().stoppingDistance >= Dis)
        {
            gameObject.GetComponent<Animator>().SetBool("Walk", false);
            // The agent stays stopped until the destination moves out of the stopping distance.
            gameObject.GetComponent<UnityEngine.AI.NavMeshAgent>().isStopped=true;
        }
        else
        {
            gameObject.GetComponent<Animator>().SetBool("Walk", true);
            gameObject.GetComponent<UnityEngine.AI.NavMeshAgent>().isStopped=false;
        }
	}
}
