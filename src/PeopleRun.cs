using UnityEngine;
using System.Collections;

public class PeopleRun : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter(Collider col){
		if (col.tag == "Player") {
			// The collider is turned off so the flee runs once. The object is destroyed 6 s later.
			GetComponent<SphereCollider> ().enabled = false;
			GetComponent<Animator> ().SetBool ("Run", true);
			StartCoroutine (DesInSec ());
		}

	}

	IEnumerator DesInSec(){
		yield return new  WaitForSeconds(6f);
		Destroy (this.gameObject);
	}
}
