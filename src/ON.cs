/*
 * Keeps the screen awake and carries this object across scene loads.
 */
using UnityEngine;

public class ON : MonoBehaviour {

	void Start () {

		Screen.sleepTimeout=SleepTimeout.NeverSleep;
		DontDestroyOnLoad(this.gameObject);


	}
}
