using UnityEngine;

public class HorseAI : MonoBehaviour {

    public GameObject destination;    

    void Start()
    {
        gameObject.GetComponent<UnityEngine.AI.NavMeshAgent>().SetDestination(destination.transform.position);
        gameObject.GetComponent<Animator>().SetBool("Walk", true);
    }

    void Update () {
        // The destination is re-sent every frame, so the agent keeps following the target object
        // even if it moves.
        gameObject.GetComponent<UnityEngine.AI.NavMeshAgent>().SetDestination(destination.transform.position);
        float Dis = Vector3.Distance(destination.transform.position, transform.position);

        if (gameObject.GetComponent<UnityEngine.AI.NavMeshAgent>().stoppingDistance == Dis)
        {
            gameObject.GetComponent<Animator>().SetBool("Walk", false);
            // Nothing in this class clears isStopped, so once this branch runs the agent stays
            // stopped.
            gameObject.GetComponent<UnityEngine.AI.NavMeshAgent>().isStopped=true;
        }
        else
        {
            gameObject.GetComponent<Animator>().SetBool("Walk", true);
        }
	}
}
