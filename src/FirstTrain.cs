using UnityEngine;

/// <summary>
/// The head of the player's train; trainsPositions are the wagon slots behind it.
/// </summary>
public class FirstTrain : MonoBehaviour {

	public static FirstTrain instance;
	public Transform[] trainsPositions;

	void Awake()
	{
		instance=this;
	}
}
