/*
 * Runs one train drive: throttle and brake sliders set target values that FixedUpdate eases the
 * applied values toward, while Update fades score and capacity popups, runs station logic and
 * shows the door button. Station stops are driven by the static Stantion flag, which is set
 * outside this class; while it is true each frame calls StationActive, and the first frame after
 * it clears calls DeactivateStation. Score and passenger count change through the static AddScore
 * and ChangeCapacity, which reach the scene through the static control field, so Awake must have
 * run before they are called. The pause, resume, replay and quit handlers switch screens and
 * Time.timeScale.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Random = UnityEngine.Random;

public class Control : MonoBehaviour {
	
	/// <summary>
	/// Cached result of the Instance lookup, separate from control, which Awake sets.
	/// </summary>
	private static Control _instance;
	public AudioClip sound_door;
	public AudioClip Butt;
	public AudioClip ad;
	public AudioClip ad1;
	public AudioClip Toot;
	public AudioClip doorclose;
	public Camera GUICam;
	/// <summary>
	/// While true, Update skips all station handling; PauseCall sets it and Resume clears it.
	/// </summary>
	public bool Pause;
	bool Quit;

    public ScreenFader screenFader;

    public GameObject resume;
	public GameObject replay;
	public GameObject quit;

	/// <summary>
	/// acceleration and breake are the targets read from the sliders; accelerationT and breakeT are
	/// the applied values that FixedUpdate moves toward them, and -2.5 is the stop position.
	/// </summary>
	bool Butt_acceleration;
	public float acceleration;
	public float accelerationT;
	public float breake;
	public float breakeT;
	
	public GameObject Icon_acceleration;
	
	public GameObject Cabin;
	public GameObject cabinOut;
	public GameObject spriteLevelCompl;

	public GameObject TrainObj;
	public Camera cam;
	/// <summary>
	/// True while the throttle sits at or below -2.5 (see StopButton); FixedUpdate then moves both
	/// applied values at double rate.
	/// </summary>
	public static bool Butt_stop;
	public int camN;
	public Text scoreText;
	public Text Speed;
	/// <summary>
	/// Static and persisted under the PlayerPrefs key "Score" by every AddScore call, so it carries
	/// over between scenes and sessions.
	/// </summary>
	public static int score;
	public static bool Butt_door;
	public static bool Stantion;
	public Image openDoor;
	public GameObject opedDoorsInCabin;
	public GameObject closeDoorsInCabin;
	/// <summary>
	/// Taken once per stop when the doors are open while the train still moves.
	/// </summary>
	int doorpenalty = 500;
	/// <summary>
	/// AddScore and ChangeCapacity are static and write to UI through this reference.
	/// </summary>
	public static Control control;
	
	/// <summary>
	/// Stored levels are scaled by 0.001, so a stored 500 gives 0.5.
	/// </summary>
	float trainengine;
	float trainbrakes;
	
	AudioSource snd;
	public AudioSource snd1;
	public Sprite sprite_open;
	public Sprite sprite_close;
	public GameObject center;
	public Animator[] traindoor;
	public float distance;
	public GameObject dist;
	public GameObject[] camST;
	/// <summary>
	/// Limits each stop to one announcement clip; DeactivateStation clears it.
	/// </summary>
	bool playsnd;
	public bool doorb;
	public GameObject[] spawn;
	/// <summary>
	/// Once true, OpenDoor spawns no more passengers; nothing here sets it back to false.
	/// </summary>
	public bool spawnp;
	public static bool forward;
	/// <summary>
	/// Guards the one-time arrival setup in StationActive; DeactivateStation clears it for the next
	/// stop.
	/// </summary>
	public bool oneshot;
	public Text scoreTextpenalty;
	public Text scoreTextadd;
	public Text Capacity;
	public Text CapacityChange;
	public Text SemaforAtt;
	public Text SpeedLimit;

	public float enginepower;
	public float accelerationD;
	public float breackpower;
	public float capacity;
	public float breaker;
	
	/// <summary>
	/// Seconds left on the score and capacity popups; set to 3 and counted down in Update, where
	/// they also serve as the text alpha.
	/// </summary>
	public static float timeradd;
	public static float timerchange;

	/// <summary>
	/// Makes the open-door penalty apply once per stop; it is cleared on frames away from a
	/// station.
	/// </summary>
	bool _doorPenaltyGet;
	public bool ADSBoolStation;

	public Slider AccelerationSlider;
	public Slider BreackSlider;
	public Slider AccelerationSliderOUT;
	public Slider BreackSliderOUT;

	public GameObject PauseScreen;
	public GameObject GameScreen;
	public int semCount;

	/// <summary>
	/// Together these decide the skipped-station penalty in DeactivateStation.
	/// </summary>
	bool _onStation;
	bool _doorsBeenOpened;
	public GameObject MoneyEarnScreen;
	/// <summary>
	/// Counts how often the score was clamped at zero; the fourth clamp opens the money screen and
	/// resets it.
	/// </summary>
	static int moneyZeroCount;

	public Image cabinImage;
	public Sprite[] cabinSprite;
	public GBNHZshow GbnhZshow;
	public trainCar trainCar;
	/// <summary>
	/// Arrival counter that runs 1 to 15 and then wraps to 0.
	/// </summary>
	int iStation;
	/// <summary>
	/// Flips on each CloseDoor call, so GBNHZshow shows "close_door" on every second call.
	/// </summary>
	bool adsFlag;
	/// <summary>
	/// Finds the first Control in the scene on first use and caches it; it returns null when the
	/// scene has none.
	/// </summary>
	public static Control Instance {
		get {
			if (_instance == null) {
				_instance = FindObjectOfType<Control>();
			}
			return _instance;
		}
	}

	/// <summary>
	/// Awake runs before any Start, so control is set before Start calls AddScore(0).
	/// </summary>
	public void Awake()
	{
		control = this;
	}

	void Start () {
		
		// Both slider pairs share the same handlers, which copy the visible slider's value into
		// the hidden one so the cabin and outside controls always agree.
		AccelerationSlider.onValueChanged.AddListener(delegate { ValueChangeCheck(); });
		BreackSlider.onValueChanged.AddListener(delegate { ValueChangeCheckBreack(); });

		AccelerationSliderOUT.onValueChanged.AddListener(delegate { ValueChangeCheck(); });
		BreackSliderOUT.onValueChanged.AddListener(delegate { ValueChangeCheckBreack(); });

		// Global.TrainSelect must be a valid index into cabinSprite.
		cabinImage.sprite = cabinSprite[Global.TrainSelect];

		trainengine=PlayerPrefs.GetInt("TrainEngine",0)*0.001f;
		trainbrakes=PlayerPrefs.GetInt("TrainBrakes",0)*0.001f;

		// Keys are "Svalue" followed by the train index and a digit, e.g. train 2 reads
		// "Svalue20"; a stored 8 gives enginepower 0.1+8/80=0.2. Both brake values read the same
		// "…2" key: a stored 10 gives breaker 0.9 and breackpower 0.01+10/250=0.05.
		enginepower=0.1f+(PlayerPrefs.GetFloat("Svalue"+Global.TrainSelect+0,0)/80);
		accelerationD=0.01f+(PlayerPrefs.GetFloat("Svalue"+Global.TrainSelect+1,0)/250);
		breaker=0.4f+(PlayerPrefs.GetFloat("Svalue"+Global.TrainSelect+2,0)/20);
		breackpower=0.01f+(PlayerPrefs.GetFloat("Svalue"+Global.TrainSelect+2,0)/250);

		forward=true;

		Stantion=false;
		Butt_door=false;

		// The bare number shown here is replaced by "Score: …" when AddScore(0) runs at the end of
		// Start.
		score=PlayerPrefs.GetInt("Score");
		control.scoreText.text=score.ToString();

		camN=1;
	
		// Both the target and the applied throttle start at the stop position, so the train starts
		// at rest.
		acceleration=-2.5f;
		accelerationT=-2.5f;
		Cabin.SetActive(false);
		cabinOut.SetActive(false);
		cam.transform.localPosition=new Vector3(5f,1.2f,0.2f);
		cam.transform.localEulerAngles=new Vector3(15f,90,0);

		Butt_stop=false;
		Butt_acceleration=false;

		// Collects the Animator of every object tagged VagonAnimator; OpenDoor and
		// DeactivateStation set its "open" bool.
		traindoor=new Animator[GameObject.FindGameObjectsWithTag("VagonAnimator").Length];

		for(int i=0;i<traindoor.Length;i++)
		{
			traindoor[i]=GameObject.FindGameObjectsWithTag("VagonAnimator")[i].GetComponent<Animator>();
		}

		snd=GetComponent<AudioSource>();

		spawn=GameObject.FindGameObjectsWithTag("spawn");

		AddScore(0);
		// Requires Train.Instance to exist by the time this Start runs.
		control.Capacity.text="Capacity: "+Train.Instance.CurrCapacity+" / "+Train.Instance.Capacity;
	}

	/// <summary>
	/// The visible slider set is the source. Writing its value into the other slider raises that
	/// slider's onValueChanged, which enters this method again with equal values and changes
	/// nothing more.
	/// </summary>
	public void ValueChangeCheck()
	{
		if(Cabin.activeSelf)
		{
			acceleration = AccelerationSlider.value;
			AccelerationSliderOUT.value = AccelerationSlider.value;
		}
		else
		{
			acceleration = AccelerationSliderOUT.value;
			AccelerationSlider.value = AccelerationSliderOUT.value;
		}

		// Any value at or below -2.5 engages the stop, and StopButton then sets the target to
		// AccelerationSlider.minValue.
		if(acceleration<=-2.5f)
		{
			acceleration=-2.5f;
			StopButton(true);
		}
		else
		{
			StopButton(false);
		}
	}

	public void ValueChangeCheckBreack()
	{
		if(Cabin.activeSelf)
		{
			breake = BreackSlider.value;
			BreackSliderOUT.value = BreackSlider.value;
		}
		else
		{
			breake = BreackSliderOUT.value;
			BreackSlider.value = BreackSliderOUT.value;
		}
	}
	
	/// <summary>
	/// Moves the applied values toward the targets by a fixed step each physics tick, at double
	/// rate while stopped; the last step stops on the target.
	/// </summary>
	void FixedUpdate()
	{
		if(!Butt_stop)
		{
			if(accelerationT==acceleration)
			{
			}
			else if(accelerationT<acceleration)
			{	
				// Example: applied 0, target 1, accelerationD 0.03 gives 0.03, 0.06 and so on; the
				// 34th tick is clamped to exactly 1.
				accelerationT=Mathf.Min(accelerationT+accelerationD,acceleration);
			}
			else if(accelerationT>acceleration)
			{
				accelerationT=Mathf.Max(accelerationT-accelerationD,acceleration);
			}
			
			if(breakeT==breake)
			{
			}
			else if(breakeT<breake)
			{	
				breakeT=Mathf.Min(breakeT+breackpower,breake);
			}
			else if(breakeT>breake)
			{
				breakeT=Mathf.Max(breakeT-breackpower,breake);
			}
		}
		else
		{
			if(breakeT==breake)
			{
			}
			else if(breakeT<breake)
			{	
				// With breackpower 0.05 the brake moves 0.1 per tick here.
				breakeT=Mathf.Min(breakeT+breackpower*2f,breake);
			}
			else if(breakeT>breake)
			{
				breakeT=Mathf.Max(breakeT-breackpower*2f,breake);
			}
			
			if(accelerationT==acceleration)
			{
			}
			else if(accelerationT<acceleration)
			{	
				accelerationT=Mathf.Min(accelerationT+accelerationD*2f,acceleration);
			}
			else if(accelerationT>acceleration)
			{
				accelerationT=Mathf.Max(accelerationT-accelerationD*2f,acceleration);
			}		
		}
	}

	/// <summary>
	/// If the doors are open, OpenDoor closes them, and a second door sound plays on top of its
	/// own.
	/// </summary>
	public void CloseDoor()
	{
		if (Butt_door)
		{
			Instance.OpenDoor();
			control.GetComponent<AudioSource>().PlayOneShot(control.sound_door);
		}

		Instance.ADSBoolStation =! Instance.ADSBoolStation;

		Debug.Log ("Show");
		if (adsFlag)
		{
			GBNHZshow.Instance.Show("close_door");
			adsFlag = false;
		}
		else
		{
			adsFlag = true;
		}
	}

	/// <summary>
	/// Example: score 300 and AddScore(-500) gives -200, which is clamped to 0 and counted in
	/// moneyZeroCount. Callers may overwrite the "penalty" label right after this returns.
	/// </summary>
	public static void AddScore(int sc)
	{
		score+=sc;

		if(sc<0)
		{
			control.scoreTextpenalty.text="penalty";
		}

		if(sc<0)
		{
			control.scoreTextadd.text=sc.ToString();
		}
		else
		{
			control.scoreTextadd.text="+"+sc.ToString();
		}

		control.scoreTextadd.color=Color.white;
		control.scoreTextpenalty.color=Color.white;
		timeradd=3;

		if(score<0)
		{
			score=0;

			moneyZeroCount++;
		}

		// On the fourth clamp PauseCall freezes the game, and its pause screen is hidden again so
		// only the money screen shows.
		if(moneyZeroCount>3)
		{
			moneyZeroCount=0;

			Instance.MoneyEarnScreen.SetActive(true);

			Instance.PauseCall();

			Instance.PauseScreen.SetActive(false);
		}
		PlayerPrefs.SetInt("Score",score);
		control.scoreText.text="Score: "+score.ToString();
	}
	/// <summary>
	/// A negative change shows as e.g. " out-5". Only the lower bound is clamped; the count is not
	/// limited to Capacity.
	/// </summary>
	public static void ChangeCapacity(int sc)
	{		
		Train.Instance.CurrCapacity+=sc;
		if(sc<0)
		{
			control.CapacityChange.text=" out"+sc.ToString();
		}
		else
		{
			control.CapacityChange.text="+"+sc.ToString();
		}
		control.CapacityChange.color=Color.white;
		timerchange=3;

		if(Train.Instance.CurrCapacity<0)
		{
			Train.Instance.CurrCapacity=0;
		}
		
		control.Capacity.text="Capacity: "+Train.Instance.CurrCapacity+" / "+Train.Instance.Capacity;
	}
	/// <summary>
	/// With timeScale at 0 Update still runs, but Time.deltaTime is 0, so the popup timers freeze
	/// until Resume.
	/// </summary>
	public void PauseCall()
	{
		GBNHZshow.Instance.Show("pause");

		Pause=true;
		PauseScreen.SetActive(true);
		GameScreen.SetActive(false);
		Train train=FindObjectOfType<Train>();
		train.GetComponent<AudioSource>().enabled=false;
		Time.timeScale=0;
	}

	/// <summary>
	/// With a timer starting at 3, the alpha stays at or above 1 for the first two seconds and then
	/// fades out over the last second.
	/// </summary>
	void Update()
	{
		if(timeradd>0) 
		{
			timeradd-=Time.deltaTime;
			control.scoreTextadd.color=new Color(1,1,1,timeradd);
			control.scoreTextpenalty.color=new Color(1,1,1,timeradd);
		}
		else
		{
			control.scoreTextpenalty.text=null;
		}

		if(timerchange>0) 
		{
			timerchange-=Time.deltaTime;
			control.CapacityChange.color=new Color(1,1,1,timerchange);
		}
		else
		{
			control.CapacityChange.text=null;
		}

		// The Image component's enabled flag marks an active stop. Seeing it still enabled while
		// Stantion is false means the train has just left, and DeactivateStation disables it, so
		// it runs once.
		if(!Pause)
		{
			if (Stantion)
				StationActive();
			else
			{
				if (openDoor.enabled)
					DeactivateStation();
				else
				{
					_doorPenaltyGet=false;
				}
			}
		}

		// This switches the button's GameObject, which is separate from the Image's enabled flag
		// used above. The button stays reachable while the doors are open, so they can always be
		// closed.
		if(Train.Instance.speed<2 || Butt_door)
		{
			openDoor.gameObject.SetActive(true);
		}
		else
		{
			openDoor.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Away from a station this toggles between the cabin view (camN 1) and the outside view (camN
	/// 0). At a station it cycles camN through 0, 1 and 2, which StationActive uses each frame to
	/// index camST, so camST needs at least three entries.
	/// </summary>
	public void CameraButton()
	{
		if (!Stantion)
		{
			snd.clip=Butt;
			snd.Play();
			if (camN == 0)
			{
				Cabin.SetActive(true);
				cabinOut.SetActive(false);
				cam.transform.localPosition=new Vector3(5f,1.2f,0.2f);
				cam.transform.localEulerAngles=new Vector3(15f,90,0);
				cam.nearClipPlane=.3f;
				camN = 1;
			} else if (camN == 1)
			{
				Cabin.SetActive(false);
				cabinOut.SetActive(true);
				cam.transform.localPosition=new Vector3(10.26f,2.1f,0.5f);
				cam.transform.localEulerAngles=new Vector3(10,270,0);
				cam.nearClipPlane=.3f;
				camN = 0;
			}
	    }
		else
		{
			snd.clip=Butt;
			snd.Play();
			camN++;
			if(camN>2)
				camN=0;
		}
	}

	/// <summary>
	/// Toggles the doors. The first opening in a scene spawns a "peoples" prefab at every spawn
	/// point and removes 2 to 9 passengers per point, since the integer Random.Range excludes its
	/// maximum; three points remove 6 to 27 in total.
	/// </summary>
	public void OpenDoor()
	{
		if(Butt_door==false)
		{
			openDoor.sprite=sprite_close;
			opedDoorsInCabin.SetActive(false);
			closeDoorsInCabin.SetActive(true);
			snd.clip=sound_door;
			snd.Play();
			Butt_door=true;
			doorb=true;
			_doorsBeenOpened=true;

			for(int i=0;i<traindoor.Length;i++)
			{
				traindoor[i].SetBool("open",true);
			}

			if(!spawnp)
			{
				for(int i=0;i<spawn.Length;i++)
				{
					Instantiate(Resources.Load("peoples"), spawn[i].transform.position, Quaternion.identity);
					ChangeCapacity(-1*Random.Range(2,10));
				}
				spawnp=true;
			}
		}
		else
		{
			doorb=false;
			for(int i=0;i<traindoor.Length;i++)
			{
				traindoor[i].SetBool("open",false);
			}
			snd1.clip=doorclose;
			snd1.Play();

			openDoor.sprite=sprite_open;
			opedDoorsInCabin.SetActive(true);
			closeDoorsInCabin.SetActive(false);
			snd.clip=sound_door;
			snd.Play();
			Butt_door=false;
		}
	}

	public void TootButton()
	{
		snd.clip=Butt;
		snd.Play();
		snd1.clip=Toot;
		snd1.Play();
	}

	/// <summary>
	/// Only engaging the stop changes the target; releasing it leaves acceleration as it is.
	/// </summary>
	public void StopButton(bool on)
	{
		Butt_stop=on;
		if(Butt_stop)
		{
			acceleration=AccelerationSlider.minValue;
		}
	}

	/// <summary>
	/// Called every frame while Stantion is true; the oneshot block runs once per stop and the rest
	/// runs every frame.
	/// </summary>
	public void StationActive()
	{
		if (oneshot == false)
		{ 
			iStation += 1;
			if(iStation>15) {
				iStation = 0;
			}
			// iStation equals 1 on the first arrival and again after every wrap, and the door
			// animators are collected again at those points.
			if(iStation == 1) { 
			traindoor=new Animator[GameObject.FindGameObjectsWithTag("VagonAnimator").Length];

				for(int i=0;i<traindoor.Length;i++)
			{
			traindoor[i]=GameObject.FindGameObjectsWithTag("VagonAnimator")[i].GetComponent<Animator>();

			}}



			LANRIDORFlurry.Instance.pSetEventKeyVal("Station Arrive", iStation.ToString());
			_onStation = true;
			_doorsBeenOpened = false;
			camN = 0;
			oneshot = true;
			
			if (!playsnd)
			{
				// Random.Range(0,100) yields 0 to 99, so each roll passes 39 times in 100, and
				// about 63 in 100 arrivals start a clip here. Later frames keep rolling at 19 in
				// 100 until a clip plays.
				if (Random.Range(0, 100) > 60)
				{

					snd1.clip = ad;
					snd1.Play();
					playsnd = true;
				}
				else if (Random.Range(0, 100) > 60)
				{
					snd1.clip = ad1;
					snd1.Play();
					playsnd = true;
				} 
			}

			// The travel direction decides which set of station cameras is used.
			if (forward)
				camST = GameObject.FindGameObjectsWithTag("camst");
			else
				camST = GameObject.FindGameObjectsWithTag("camstback");
			openDoor.enabled = true;

			Cabin.SetActive(false);
			cabinOut.SetActive(true);
		}

		oneshot=true;

		if (!playsnd)
		{
			if (Random.Range(0, 100) > 80)
			{

				snd1.clip = ad;
				snd1.Play();
				playsnd = true;
			}
			else if (Random.Range(0, 100) > 80)
			{
				snd1.clip = ad1;
				snd1.Play();
				playsnd = true;
			}
		}

		// The camera is placed at the view chosen by camN (0 on arrival) and aimed at center.
		cam.transform.position=camST[camN].transform.position;
		cam.transform.LookAt(center.transform.position);
		cam.nearClipPlane=.3f;

		// speedLerpN above -2.4 with the doors open counts as moving; _doorPenaltyGet limits the
		// charge to once per stop.
		if(trainCar.speedLerpN>-2.4 && doorb)
		{
			if(!_doorPenaltyGet)
			{
				AddScore(-1*doorpenalty);
				scoreTextpenalty.text="open door penalty";
			}

			_doorPenaltyGet=true;
		}
	}

	/// <summary>
	/// Restores the train's audio, the global volume and a timeScale of 1.
	/// </summary>
	public void Resume()
	{
		snd.clip=Butt;
		snd.Play();
		PauseScreen.SetActive(false);
		GameScreen.SetActive(true);
		Train train=FindObjectOfType<Train>();
		train.GetComponent<AudioSource>().enabled=true;
		AudioListener.volume = 1;
		Time.timeScale=0;
		Pause=false;
		Time.timeScale = 1;
	}

	public void QuitButton()
	{
		snd.clip=Butt;
		snd.Play();
		Quit=true;
		// Time.timeScale is set back to 1 first, so the loaded scene does not start frozen.
		Time.timeScale = 1;
		SceneManager.LoadScene("Menu");		 
	}

	public void ReplayButton()
	{
		snd.clip=Butt;
		snd.Play();
		Quit=true;
		Time.timeScale = 1;
		// Reloading the active scene runs Start again, which resets the static flags and reloads
		// the score.
		SceneManager.LoadScene(SceneManager.GetActiveScene().name);
	}

	/// <summary>
	/// Closes open doors the same way as OpenDoor's closing branch and returns the camera to the
	/// cabin view.
	/// </summary>
	public void DeactivateStation()
	{
		oneshot=false;
		
		if(Butt_door==true)
		{
			doorb=false;
			for(int i=0;i<traindoor.Length;i++)
			{
				traindoor[i].SetBool("open",false);
			}
			snd1.clip=doorclose;
			snd1.Play();

			openDoor.sprite=sprite_open;
			opedDoorsInCabin.SetActive(true);
			closeDoorsInCabin.SetActive(false);
			snd.clip=sound_door;
			snd.Play();
			Butt_door=false;
			cabinOut.SetActive(false);
		}		
		openDoor.enabled=false;
		
		Cabin.SetActive(true);
		cabinOut.SetActive(false);

		// Costs 1000 when a stop ends without the doors opening. Because _onStation stays true
		// from here on, each later departure is judged only by _doorsBeenOpened.
		if(!_doorsBeenOpened && _onStation)
		{
			AddScore(-1000);
			control.scoreTextpenalty.text="skipped station penalty";
		}

		_doorsBeenOpened=false;
		_onStation=true;

		cam.transform.localPosition=new Vector3(5f,1.2f,0.2f);
		cam.transform.localEulerAngles=new Vector3(15f,90,0);
		cam.nearClipPlane=.3f;
		camN=1;
		playsnd=false;
	}

	/// <summary>
	/// Returns null for an empty array. It starts from a random element, which is replaced by the
	/// nearest element whose squared distance is below 10000, that is, nearer than 100 units; an
	/// array whose only object is 150 units away returns that object unchanged.
	/// </summary>
	public GameObject closestbot(GameObject[] obj,GameObject ob)
	{ 
		float nearestDistance=10000;
		GameObject nearest=null;
		if(obj.Length>0) 
		{
			nearest=obj[Random.Range(0, obj.Length)];

			for(int i=0;i<obj.Length;i++)
			{
				if ((ob.transform.position - obj[i].transform.position).sqrMagnitude < nearestDistance) 
				{
					nearestDistance=(ob.transform.position - obj [i].transform.position).sqrMagnitude;
					nearest=obj[i];
				}
			}
			return nearest;
		}
		return null;
	}
}
