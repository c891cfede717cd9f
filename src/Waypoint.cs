/*
 * Marks each path point with a small blue wire sphere in debug builds.
 */
using UnityEngine;

public class Waypoint : MonoBehaviour
{
	void OnDrawGizmos()
	{
		if (Debug.isDebugBuild)
		{
			Gizmos.color = Color.blue;
			Gizmos.DrawWireSphere(transform.position, 0.5f);
		}
	}
}
