/*
 * Spawns one bubble trail when the scene has any swim-mode trigger, then removes only this
 * component.
 */
using UnityEngine;

public class Bubbles : MonoBehaviour
{
	public GameObject bubbleTrail;

	void Start()
	{
		if(GameObject.FindGameObjectsWithTag("SwimModeTrigger").Length > 0)
		{
			Instantiate(bubbleTrail);
		}
		
		Destroy(this);
	}
}
