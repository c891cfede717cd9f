/*
 * Sets this object's particle material texture to deadFxTexture[0] when the object tagged Player
 * is named Player6(Clone). Any other name leaves the texture unchanged.
 */
using UnityEngine;

public class test : MonoBehaviour
{
    public Texture[] deadFxTexture;
    public bool isGhost;
    
    private ParticleSystem particle;

    // Use this for initialization
    void Start()
    {
        particle = GetComponent<ParticleSystem>();
        
        var particleMat = particle.renderer.material;
            // Needs an object tagged Player in the scene and a ParticleSystem on this object when
            // Start runs.
            var character = GameObject.FindGameObjectWithTag("Player").transform.name;

            switch (character)
            {
                case "Player6(Clone)":
                    particleMat.mainTexture = deadFxTexture[0];
                    break;
            }    
    }

    private void LateUpdate()
    {
       
    }

    private void OnEnable()
    {
        GameManager.OnResetCharacter += Reset;
    }

    private void OnDisable()
    {
        GameManager.OnResetCharacter -= Reset;
    }

    private void Reset()
    {
    }

    
}
