/*
 * Keeps this object active only on the first run, using a PlayerPrefs key as the flag.
 */
using UnityEngine;

public class TutorialActivator : MonoBehaviour {

	// Use this for initialization
	void Awake () {
		if (PlayerPrefs.HasKey ("tutorial")) {
			this.gameObject.SetActive (false);
		} else {
			this.gameObject.SetActive (true);
			// Only the key's presence is checked later, so the stored value is irrelevant.
			PlayerPrefs.SetInt ("tutorial", 1);
		}
	}
}
