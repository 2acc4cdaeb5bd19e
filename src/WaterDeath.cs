using UnityEngine;
using DraraTix_Developer;

public class WaterDeath : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter(Collider col){
		if (col.tag == "Player") {
			// Touching water loses the level at once, whatever the player's health.
			GM.Instance.GameStatus = "Loose";
			SingletonPattern<LevelManager>.Instance.OnLevelCheck ();
		}

	}
}
