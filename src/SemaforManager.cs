using UnityEngine;

/// <summary>
/// The signal's state, as the scene sets it.
/// </summary>
public class SemaforManager : MonoBehaviour {

	public bool isGreen;
}
