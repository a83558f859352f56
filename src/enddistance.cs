using UnityEngine;

/// <summary>
/// Marks the tail car of the player's train.
/// </summary>
public class enddistance : MonoBehaviour {
}
