/*
 * Turns this effect 180 degrees about Z unless the FreeMove two parents up plays reversed.
 */
using UnityEngine;

public class FallingDownLavaBallFXOrient : MonoBehaviour
{
	void Start()
	{
		FreeMove _tFreeMove = transform.parent.parent.GetComponent<FreeMove>();
		if (!_tFreeMove.reverseAnimation)
		{
			transform.localEulerAngles = new Vector3(0f, 0f, 180f);
		}
	}
}
