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
		// The head car (named "PLAYER") entering begins the stop; the tail car (marked enddistance)
		// reaching the same trigger ends it.
		if(other.name==trainStart.name && isStartOfStation)
		{
			Debug.Log("enter station");
			exit=true;
			Control.Stantion=true;
		}
		else
		{
			if(other.gameObject==trainEnd.gameObject)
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
