using UnityEngine;

/// <summary>
/// Keeps the world point the blue-stone trails fly to: this object's position.
/// </summary>
public class BlueStoneFxManager : UnitySingleton<BlueStoneFxManager>
{
	public Vector3 trailTarget;

	private void LateUpdate()
	{
		trailTarget = transform.position;
	}
}
