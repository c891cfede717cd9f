using UnityEngine;

public class WallColliderState : MonoBehaviour
{
	public bool hideWallCollider, hideBlocker, hideGrounder;

	/// <summary>
	/// Removes each named child that is flagged. Each named child must exist when its flag is set.
	/// The component removes itself when nothing is flagged.
	/// </summary>
	void Awake()
	{
		if (hideWallCollider)
		{
			GameObject _wall = transform.FindChild("_Collider").gameObject;
			GameObject.Destroy(_wall);
		}

		if (hideBlocker)
		{
			GameObject _wall = transform.FindChild("_Blocker").gameObject;
			GameObject.Destroy(_wall);
		}

		if (hideGrounder)
		{
			GameObject _wall = transform.FindChild("_Grounder").gameObject;
			GameObject.Destroy(_wall);
		}

		if (!hideWallCollider && !hideBlocker && !hideGrounder)
		{
			Destroy(this);
		}
	}
}
