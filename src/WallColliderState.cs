/*
 * Removes the "_Collider", "_Blocker" and "_Grounder" children as flagged, and each flagged child
 * must exist. With no flag set, it removes only this component.
 */
using UnityEngine;

public class WallColliderState : MonoBehaviour
{
	public bool hideWallCollider, hideBlocker, hideGrounder;

	void Awake()
	{
		if (hideWallCollider)
		{
			GameObject.Destroy(transform.FindChild("_Collider").gameObject);
		}

		if (hideBlocker)
		{
			GameObject.Destroy(transform.FindChild("_Blocker").gameObject);
		}

		if (hideGrounder)
		{
			GameObject.Destroy(transform.FindChild("_Grounder").gameObject);
		}

		if (!hideWallCollider && !hideBlocker && !hideGrounder)
		{
			Destroy(this);
		}
	}
}
