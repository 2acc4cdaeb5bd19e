/*
 * Fires a rate-limited, inaccurate shot from the muzzle at the main player and applies damage to
 * the player's Invector controller. Shoot first casts a straight ray at the player. Only when that
 * ray reaches a "Player"-tagged object does it cast a second ray with a random offset, so a shot
 * can miss. A hit subtracts Damage and may start the shared death flow through GM and
 * LevelManager. A miss spawns an impact effect where the ray landed.
 */
using UnityEngine;
using Invector.CharacterController;
using DraraTix_Developer;

public class GunScript : MonoBehaviour
{
    public float Damage = 1f;
    public float Range = 100f;
    public float FireRate = 5;
    public ParticleSystem MuzzleFlash;
    public GameObject Impact;
    public GameObject Impact2;
    public GameObject Fire;

	private GameObject temporaryImpact;
	private GameObject temporaryFire;

    public float fireSpeed;
    private float NextTimeToFire = 0f;

    public AudioClip FireSound;

    AudioSource GunPlay;

    void Start()
    {
        GunPlay = GetComponent<AudioSource>();
    }

	Vector3 fwd ;

	public void Shoot(){
		// The direction runs from the muzzle to the player, but both rays start one unit above the
		// muzzle. It is recomputed on every call, even while the cooldown blocks the shot.
		fwd = AllRef.levelmanager.PlayerMain.transform.position - MuzzleFlash.transform.position;


		if (Time.time > NextTimeToFire)
		{
		
			// Cooldown: with FireRate 5 the next shot is allowed 0.2 s later. A FireRate of 0
			// gives an infinite delay in float math, so the gun would never fire again.
			NextTimeToFire = Time.time + 1f / FireRate;
			RaycastHit shot,hit;
			Physics.Raycast(MuzzleFlash.transform.position + Vector3.up, fwd, out hit, Range );

			if (hit.transform != null && hit.transform.tag == "Player" && hit.transform.tag!="Enemy")
			{
				// The integer overload of Random.Range is used, so each offset is a whole number
				// from -4 to 3. It is added to the unnormalized direction, whose length is the
				// player's distance, so the same offset spreads the shot less at long range.
				float addx = Random.Range (-4,4);
				float addy = Random.Range (-4,4);
				float addz = Random.Range (-4,4);

				if (Physics.Raycast (MuzzleFlash.transform.position + Vector3.up, fwd+new Vector3(addx,addy,addz) , out shot, Range))
				{
					MuzzleFlash.Play ();

						if (AllRef.levelmanager.PlayerMain !=null)
						{
							Destroy (temporaryFire, 3);



							if (shot.transform.tag == "Player")
							{
								SingletonPattern<LevelManager>.Instance.PlayerMain.GetComponent<vThirdPersonController> ().currentHealth -= Damage;
								// isPlayerDead keeps a second lethal hit from replaying the death
								// triggers, disabling controls again or re-running the lose check.
								if (SingletonPattern<LevelManager>.Instance.PlayerMain.GetComponent<vThirdPersonController> ().currentHealth <= 0 && !GM.Instance.isPlayerDead) {
									print("calling death from gun Script");
									GM.Instance.isPlayerDead = true;
									AllRef.levelmanager.PlayerMain.GetComponent<Animator> ().SetTrigger ("Death");
									AllRef.levelmanager.PlayerMain.GetComponent<Animator> ().SetTrigger ("Death2");
									foreach(GameObject g in AllRef.PlayerControls){
										g.SetActive (false);

									}
									AllRef.Player_Dead_1.Play ();

									GM.Instance.GameStatus = "Loose";  
									AllRef.levelmanager.OnLevelCheck ();

								}
								// The hit reaction and HUD damage flash run on every hit,
								// including the one that kills.
								AllRef.levelmanager.PlayerMain.GetComponent<Animator> ().SetTrigger ("Hit");
								if (vHUDController.instance.damageImage != null)
									vHUDController.instance.damageImage.enabled = true;
								vHUDController.instance.damaged = true;
									
							}
							else
							{
								temporaryImpact = Instantiate (Impact2, shot.point, Quaternion.LookRotation (shot.transform.forward));
								Destroy (temporaryImpact, 4);

							}


						}
				}
			}
		}

	}

    void Update()
    {
    }

}
