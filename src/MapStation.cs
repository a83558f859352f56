/*
 * Shows nearby stations on a strip map beside the train. Awake chooses a line from PlayerPrefs
 * "Line" and fills parallel tables of station names and track positions. Start creates one icon
 * per station and names it through IconStation.SetName. Update then places each icon within radius
 * of the train's position MyTrain.i along the icon's local y axis, and hides the rest. While
 * Control.Stantion is true, the map sprites and every icon are hidden.
 */
using UnityEngine;
using System.Collections.Generic;

public class MapStation : MonoBehaviour {

	public Font font;
	public Transform trPlayer;
	public GameObject prefPointStation;
	public SpriteRenderer lineSpr;
	public SpriteRenderer trainSpr;

	[System.Serializable]
	public class StationKM
	{
		public int st;
		public string nameStation;
		public float km;
	}

	public List<StationKM> listKM=new List<StationKM>();
	public int targetStations=10;
	public float radius=50f;
	[System.Serializable]
	public class Station
	{
		public string name;
		public Transform t;
		public int km;
		/// <summary>
		/// Hiding moves the icon 50 units along local x rather than disabling it.
		/// </summary>
		private Vector3 vHide;
		public Station(int kmIn, string n, Transform tIn)
		{
			km=kmIn;
			name=n;
			t=tIn;
			vHide=new Vector3(50,0,0);
		}
		public void HideIcon()
		{
			t.localPosition=vHide;
		}
	}
	public Station[] stations;
	public Transform start;
	private Vector3 vPosIcon;
	public trainCar MyTrain;

	public int LineNumber;
	//STATIONS
	public string[][] LineStations;	
	public int[][] StationPoints;
	public int[] LineRadius;			
	//STATIONS

	public bool saveData;
	public Vector3 vStartPlayer;

	void Awake()
	{
		// The stored value must be 0, 1 or 2, because only three lines are built below.
		LineNumber = PlayerPrefs.GetInt("Line");

		//STATIONS
		LineStations=new string[3][];
		StationPoints=new int[3][];
		LineRadius=new int[]{200,100, 100};

		LineStations[0]=new string[16] {
			"Dilshad Garden*दिलशाद गार्डन", "Jhilmil*झिलमिल कालोनी", "Mansarovar Park*मानसरोवर पार्क", 
			"Shahdara*शाहदरा", 
			"Welcome*वेलकम", 
			"Seelampur*सीलमपुर", 
			"Shastri Park*शास्त्री पार्क", 
			"Kashmere Gate*कश्मीरी गेट", 
			"Kashmere Gate*कश्मीरी गेट", 
			"Shastri Park*शास्त्री पार्क",
			"Seelampur*सीलमपुर", 
			"Welcome*वेलकम", 
			"Shahdara*शाहदरा", 
			"Mansarovar Park*मानसरोवर पार्क",
			"Jhilmil*झिलमिल कालोनी", 
			"Dilshad Garden*दिलशाद गार्डन"
		};
		// Track positions increase along the row and are compared with MyTrain.i in Update.
		StationPoints[0] =new int[16]{68, 290,444,688 ,902,1272,1520,1733,2068,2279,2522,2895,3111,3355,3507,3731};

		LineStations[1] = new string[21]{
			"Aleksandrovsky Sad",
			"Arbatskaya",
			"Smolenskaya", 
			"Kiyevskaya", 
			"Vystavochnaya",
			"Mezhdunarodnaya",
			"Studencheskaya",
			"Kutuzovskaya",
			"Fili", 
			"Bagrationovskaya", 
			"Bagrationovskaya",
			"Fili",
			"Kutuzovskaya",
			"Studencheskaya", 
			"Mezhdunarodnaya",
			"Vystavochnaya",
			"Kiyevskaya",
			"Smolenskaya",
			"Arbatskaya",
			"Aleksandrovsky Sad",
			"Aleksandrovsky Sad"
		};
		StationPoints[1] = new int[21]{43,163,264,454,573,675,785,903,1023,1125,1293,1394,1514,1634,1742,1844,1964,2153,2255,2375,2542};

		LineStations[2] = new string[15]{
		"Marksistskaya", "Ploshchad Ilyicha", "Aviamotornaya", "Shosse Entuziastov", "Perovo", "Novogireevo", "Novokosino", "Novokosino", "Novogireevo", "Perovo", "Shosse Entuziastov", "Aviamotornaya", "Ploshchad Ilyicha", "Marksistskaya", "Marksistskaya"
		};
		StationPoints[2] = new int[15]{42, 298, 459, 596, 758, 919, 1066, 1291, 1438, 1600, 1761, 1898, 2059, 2314, 2541};
		//STATIONS
	}
	void Start()
	{
		vPosTemp=trPlayer.position;
		// One icon per name, parented to this map so that localPosition places it on the strip.
		stations=new Station[LineStations[LineNumber].Length];
		GameObject goTemp=null;
		for(int i=0;i<LineStations[LineNumber].Length;i++)
		{
			goTemp=Instantiate(prefPointStation, Vector3.zero, Quaternion.identity);
			goTemp.transform.parent=transform;
			goTemp.GetComponent<IconStation>().SetName(LineStations[LineNumber][i]);
			stations[i]=new Station(StationPoints[LineNumber][i],LineStations[LineNumber][i],goTemp.transform);
		}
	}
	public bool isHindi;

	Vector3 vPosPlayer;
	float dist;
	bool invert;
	Vector3 vPosTemp;
	public int station;
	bool activ;
	void Update()
	{
		if(!Control.Stantion)
		{
			lineSpr.enabled = true;
			trainSpr.enabled = true;

			vPosPlayer=trPlayer.position;
			for(int i=0;i<stations.Length;i++)
			{
				Station sTemp=stations[i];

				// A station is shown when it lies within radius of the train in either direction.
				if(
					(sTemp.km>=MyTrain.i && sTemp.km-MyTrain.i<radius) 
					||
					(sTemp.km<=MyTrain.i && MyTrain.i-sTemp.km<radius)
				)
				{
					float distSt=MyTrain.i/sTemp.km;

					if(sTemp.km>MyTrain.i)
					{
						// Example: radius 50, station at 290 and train at 270 give y = 0.4; a
						// train at 310 gives y = -0.4. Only y is ever set, so icons stay at x = 0.
						distSt=(sTemp.km-MyTrain.i)/radius;
						vPosIcon.y=distSt;
					}
					else
					{
						distSt=(MyTrain.i-sTemp.km)/radius;
						vPosIcon.y=-distSt;
					}
					sTemp.t.localPosition=vPosIcon;
				}
				else
				{
					sTemp.HideIcon();
				}
			}
		}
		else
		{
			lineSpr.enabled = false;
			trainSpr.enabled = false;

			for(int i=0;i<stations.Length;i++)
			{
				Station sTemp=stations[i];
				sTemp.HideIcon();
			}
		}
	}

	public void Forw()
	{
		invert=false;
	}
	public void Back()
	{
		invert=true;
	}
}
