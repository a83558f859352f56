using UnityEngine;

public class Exit : MonoBehaviour {
	public GameObject trainStart;
	public GameObject trainEnd;
	public bool exit;
	public bool isStartOfStation;
	void Start () {
		exit=false;
		trainStart=GameObject.Find("PLAYER");
		trainEnd=FindObjectOfType<enddistance>().gameObject;
	}
	void OnTriggerEnter(Collider other)
	{
		// The station entry is matched by name, while the exit check compares the object itself;
		// both refer to the object named "PLAYER".
		if(other.name==trainStart.name && isStartOfStation)
		{
			Debug.Log("enter station");
			exit=true;
			Control.Stantion=true;
		}
		else
		{
			if(other.gameObject==trainStart.gameObject)
			{
				// Exit only clears Stantion when this same trigger was the one that set it.
				if(Control.Stantion && exit)
				{
					Debug.Log("exit station");
					exit=false;
					Control.Stantion=false;
				}
			}
		}
	}
}
