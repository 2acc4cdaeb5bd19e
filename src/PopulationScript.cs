/*
 * Makes a wandering character turn away from obstacles. Start creates two child marker points in
 * front of and above the character, and each frame Update linecasts between them. If anything lies
 * between the markers, it adds 90 degrees to the character's yaw.
 */
using UnityEngine;

public class PopulationScript : MonoBehaviour {
	
	public Transform startpoint;
	public Transform endpoint;
	public RaycastHit hit;
    public Animator myanimator;
    bool isdead;

    void Start ()
	{
		GameObject startpos = new GameObject();
		GameObject endpos = new GameObject();
		
		// The offsets are applied in world space before parenting, so the markers sit ahead along
		// world z at spawn and then rotate with the character.
		startpos.transform.position = transform.position + new Vector3(0, 0.2f,0);
		endpos.transform.position = transform.position + new Vector3(0,0.5f, 1.2f);
		
		startpos.transform.parent = transform;
		endpos.transform.parent = transform;
		
		startpoint = startpos.transform;
		endpoint = endpos.transform;

        myanimator = transform.GetComponent<Animator>();

    }
	
	void Update ()
	{
        if (!isdead)
        {
            if (Physics.Linecast(startpoint.position, endpoint.position, out hit))
            {
                if (hit.collider != null)
                {
                    // Adding 90 to the y angle turns the character a quarter turn each frame the
                    // line stays blocked, until the path ahead is clear.
                    transform.localEulerAngles = new Vector3(transform.localEulerAngles.x, transform.localEulerAngles.y + 90, transform.localEulerAngles.z);
                }
            }
        }
    }
	
	void OnCollisionEnter (Collision other)
    {
    }
}
