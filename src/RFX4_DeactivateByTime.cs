/*
 * Destroys this GameObject after each enable, waiting DeactivateTime twice: once through Invoke,
 * once through Destroy's delay.
 */
using UnityEngine;

public class RFX4_DeactivateByTime : MonoBehaviour {

	private bool canUpdateState;
	public float DeactivateTime = 3.0f;

	void OnEnable () 
	{
		canUpdateState = true;
	}

	void Update () 
	{
		if (canUpdateState)
		{
			// Cleared first so only one Invoke is scheduled per enable.
			canUpdateState = false;
			Invoke("DeactivateThis", DeactivateTime);
		}	
	}

	void DeactivateThis()
	{
		Destroy(gameObject, DeactivateTime);
	}
}
