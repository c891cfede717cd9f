/*
 * While canHit is set, runs BreakEffects once when the player enters or stays in the trigger, then
 * clears the flag. Reset re-enables the surface's collider and renderer and disarms it.
 */
using UnityEngine;

public class BreakableObject : MonoBehaviour 
{
	public AudioClip breakSFX;
	[HideInInspector]
	public bool canHit = false;
	[HideInInspector]
	public GameObject collisionSurface;
	[HideInInspector]
	public BoxCollider boxCollider;
	
	void Awake () {
		if(!transform.parent)
		{			
			Logger.Log("Please Put this Trigger in a Group!!!");		
		}
		else
		{			
			if(transform.parent.childCount == 1)
			{
				Logger.LogError("Please add a breakableMEsh into this Group!!!");		
			}		
			else
			{				
				// Takes the first MeshRenderer under the parent, and that object's collider when
				// it is a BoxCollider, else null.
				collisionSurface = transform.parent.gameObject.GetComponentInChildren<MeshRenderer>().gameObject;
				boxCollider = collisionSurface.collider as BoxCollider;
			}
		}
	}
	
	void OnTriggerEnter (Collider col) {
		if(col.CompareTag("Player"))
		{
			if(canHit) { 
				BreakEffects(); 
				canHit = false;
			}
		}
	}
	
	void OnTriggerStay (Collider col) {		
		if(canHit && col.CompareTag("Player"))  { 					
			BreakEffects(); 
			canHit = false; 

		}
	}
	
	public virtual void BreakEffects () {
	
	}
	
	public void Reset () {
		boxCollider.enabled = true;
		collisionSurface.renderer.enabled = true;
		canHit = false;

	}

}
