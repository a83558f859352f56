using UnityEngine;

/// <summary>
/// Marker looked up by trainCar.
/// </summary>
public class ControlAddon : MonoBehaviour {
}
