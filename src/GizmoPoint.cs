/*
 * Draws a red sphere of radius 1 at this object's position in the editor scene view.
 */
using UnityEngine;

public class GizmoPoint : MonoBehaviour {

	void OnDrawGizmos()
	{
		Gizmos.color=Color.red;
		Gizmos.DrawSphere(transform.position,1);

	}
}
