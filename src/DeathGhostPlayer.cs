/*
 * When the player dies, spawns a ghost effect one unit below this object and a particle effect at
 * its position, both using this object's rotation.
 */
using UnityEngine;

public class DeathGhostPlayer : MonoBehaviour {
    
    public GameObject ghostEffect;
    public GameObject particleEffect;
    
  
	// Use this for initialization
	void Start () {
        
	}
    
    private void OnEnable()
    {
        DeathTrigger.OnPlayerIsDead += Death;
    }

    private void OnDisable()
    {
        DeathTrigger.OnPlayerIsDead -= Death;
    }

    private void Death()
    {
        var ghostPosOffset = new Vector3(0, 1, 0);
        Instantiate(ghostEffect, transform.position - ghostPosOffset,
            transform.rotation);
        Instantiate(particleEffect, transform.position, transform.rotation);
    }
}
