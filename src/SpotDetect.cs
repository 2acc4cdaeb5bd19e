/*
 * Grants the sword when the player reaches this spot. It shows a message on the instruction panel,
 * pauses time and reveals the draw-sword button and back sword. It also sets GameFinished, so
 * LevelManager.HideInstruction ends the level once the panel is closed.
 */
using UnityEngine;

public class SpotDetect : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
		
	void OnTriggerEnter(Collider collision){
		if (collision.transform.tag == "Player") {
			AllRef.levelmanager.Game_Elements.InstructionText.text = "You now have special sword power.";
			AllRef.levelmanager.Game_Elements.Instruction_Panel.SetActive(true);
			Time.timeScale = 0;
			AllRef.DrawSwordBtn.SetActive (true);
			AllRef.PlayerBackSwordObj.SetActive (true);
			AllRef.levelmanager.GameFinished = true;
			Destroy (this.gameObject, 1f);
		}
	}
}
