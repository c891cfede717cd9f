/*
 * Runs a short-lived death effect. When isGhost is set, it picks the particle texture that matches
 * the spawned player character. It then destroys itself when its particles finish or when the
 * character is reset, whichever comes first.
 */
using UnityEngine;

public class DeathGhostDestory : MonoBehaviour
{
    public Texture[] deadFxTexture;
    public bool isGhost;
    
    private ParticleSystem particle;

    private void Start()
    {
        particle = GetComponent<ParticleSystem>();
        
        if (isGhost)
        {
            var particleMat = particle.renderer.material;
            var character = GameObject.FindGameObjectWithTag("Player").transform.name;

            // Player1 and Player2 share texture 0. Any other player name leaves the material's
            // texture unchanged. deadFxTexture needs at least five entries for the Player6 case.
            switch (character)
            {
                case "Player1(Clone)":
                case "Player2(Clone)":
                    particleMat.mainTexture = deadFxTexture[0];
                    break;
                case "Player3(Clone)":
                    particleMat.mainTexture = deadFxTexture[1];
                    break;
                case "Player4(Clone)":
                    particleMat.mainTexture = deadFxTexture[2];
                    break;
                case "Player5(Clone)":
                    particleMat.mainTexture = deadFxTexture[3];
                    break;
                case "Player6(Clone)":
                    particleMat.mainTexture = deadFxTexture[4];
                    break;
            }    
        }
    }

    private void LateUpdate()
    {
        // Once the system reports no live particles, the effect object removes itself.
        if (!particle.IsAlive())
        {
            Destroy(gameObject);
        }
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
        Destroy(gameObject);
    }

    
}
