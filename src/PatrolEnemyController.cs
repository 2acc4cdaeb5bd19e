/*
 * Gives a patrolling enemy health that drops when a "Sword"-tagged object, an object named
 * "hitBox" or the Player-tagged object with its SphereCollider on enters its trigger. The player's
 * SphereCollider is cached in Start so each hit can tell whether the punch is active. On death the
 * enemy stops navigating, plays its death animation and sound, lowers LevelManager's Objectives
 * and calls OnLevelCheck.
 */
using UnityEngine.AI;
using UnityEngine;

public class PatrolEnemyController : MonoBehaviour
{
    public GameObject BloodParticle;
	bool isdead;
	SphereCollider PlayerSphereColider;


    float TotalEnemHealth = 100;
    public float HealthDecreaseFactor = 25;

	void Start(){
		
		PlayerSphereColider = AllRef.levelmanager.PlayerMain.GetComponent<SphereCollider>();

	}



    void OnTriggerEnter(Collider collision)
    {
		if (!isdead) {
			if (collision.transform.tag == "Sword" || collision.transform.name == "hitBox" || (collision.transform.tag == "Player" && PlayerSphereColider.enabled)) {

				GameObject temporaryImpact = Instantiate (BloodParticle, collision.transform.position, Quaternion.LookRotation (collision.transform.forward));
				Destroy (temporaryImpact, 5);

				// With 100 health and a factor of 25, four hits kill. An active punch sphere sets
				// health to 0 at once.
				TotalEnemHealth -= HealthDecreaseFactor;
				if (PlayerSphereColider.enabled) {
					TotalEnemHealth=0;

				}

				AllRef.Enemy_Getting_Damage_1.Play ();

				if (TotalEnemHealth <= 0) {

					GetComponent<NavMeshAgent> ().enabled = false;
					GetComponent<Patrol> ().enabled = false;
					if (GetComponent<bl_MiniMapItem> () != null) {
						GetComponent<bl_MiniMapItem> ().DestroyItem (true);
					}
					GetComponent<Animator> ().SetBool ("Shoot", false);
					GetComponent<Animator> ().SetBool ("Run", false);
					GetComponent<Animator> ().SetBool ("Walk", false);

					GetComponent<Animator> ().Play ("Death");
					AllRef.Enemy_Dead_1.Play ();
					AllRef.levelmanager.Objectives--;
					AllRef.levelmanager.OnLevelCheck ();
					// isdead keeps hits during the 4 s before destruction from counting the same
					// enemy again.
					isdead = true;
					Destroy (gameObject, 4);
				}
			}

		}

    }

  

}
