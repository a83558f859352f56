/*
 * Each frame, hides this object's renderer when it is more than 100 units from the object named
 * PLAYER, and shows it again when it comes within that range.
 */
using UnityEngine;

	public class Hide : MonoBehaviour {
	GameObject player;
	float distanceMin;

	void Start () {
		player = GameObject.Find("PLAYER");
		distanceMin = 100;
	}
	void Update () {
		float dist=Vector3.Distance(player.transform.position,transform.position);
		if(dist > distanceMin)
		{
			GetComponent<Renderer>().enabled=false;
		}
		else
		{
			GetComponent<Renderer>().enabled=true;
		}
	}
}
