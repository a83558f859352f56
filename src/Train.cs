using UnityEngine;

/// <summary>
/// On the train's root object: measures the speed in km/h from how far the root moves, charges the
/// penalty for going over speedmax, and holds the passenger capacity of the selected train's wagons.
/// </summary>
public class Train : MonoBehaviour {

	private static Train _instance;
	public float speed;
	// 300 is the no-limit value; cupofspeed lowers it inside a zone.
	public float speedmax = 300;
	public int Capacity;
	public int CurrCapacity;
	int speedpenalty = 100;
	bool overLimit;
	Vector3 lastPosition;

	public static Train Instance {
		get {
			if (_instance == null) {
				_instance = FindObjectOfType<Train>();
			}
			return _instance;
		}
	}

	void Awake()
	{
		// Each wagon carries 5 plus 3 per level bought in the wagon shop.
		for(int i=0;i<Global.train[Global.TrainSelect].vagoncount;i++)
		{
			Capacity+=5+3*PlayerPrefs.GetInt("Trainlist"+i+Global.TrainSelect,0);
		}
		CurrCapacity=Capacity;
		lastPosition=transform.position;
	}

	void Update()
	{
		if(Time.deltaTime>0)
		{
			// Metres per frame to km/h, smoothed so a short step at a waypoint does not show as a dip.
			speed=Mathf.Lerp(speed,(transform.position-lastPosition).magnitude/Time.deltaTime*3.6f,0.1f);
			lastPosition=transform.position;
			Control.control.Speed.text=Mathf.Round(speed)+" km/h";
		}

		if(speed>speedmax && !overLimit)
		{
			Control.AddScore(-1*speedpenalty);
			Control.control.scoreTextpenalty.text="speed limit penalty";
		}
		overLimit=speed>speedmax;
	}
}
