/*
 * Shows a projectile mesh and its particle emission while a child CheckDistance reports true, and
 * hides them when it reports false. Start and each character reset hide both.
 */
using UnityEngine;

public class Boss_4_ProjectileEnabler : MonoBehaviour
{
    GameObject _mesh;
    ParticleSystem _fx;
    CheckDistance _checkDistance;


    void Awake()
    {
        // Requires a child _Transform with its own child Mesh, plus a child _CheckDistance holding
        // a CheckDistance.
        _mesh = transform.FindChild("_Transform").FindChild("Mesh").gameObject;
        _fx = gameObject.GetComponentInChildren<ParticleSystem>();
        _checkDistance = transform.FindChild("_CheckDistance").gameObject.GetComponent<CheckDistance>();
    }

    void Start()
    {
        Reset();
    }

    void OnEnable()
    {
        _checkDistance.OnPlayerTrigger += PlayerTrigger;
        GameManager.OnResetCharacter += Reset;
    }

    void OnDisable()
    {
        _checkDistance.OnPlayerTrigger -= PlayerTrigger;
        GameManager.OnResetCharacter -= Reset;
    }

    void PlayerTrigger(bool isPlayerNear)
    {
        _mesh.renderer.enabled = isPlayerNear;
        _fx.enableEmission = isPlayerNear;
        // Play runs in both states; enableEmission decides whether particles appear.
        _fx.Play();
    }

    void Reset()
    {
        _mesh.renderer.enabled = false;
        _fx.enableEmission = false;
        _fx.Stop();
    }

}
