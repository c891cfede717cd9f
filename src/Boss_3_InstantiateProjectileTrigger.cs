/*
 * On the first touch by an object tagged Boss, shows the _Mesh child, plays its particles and
 * raises the mesh from a fixed low height up to this trigger's own height. The static event is
 * raised only when riseEnterEvent is set; the rise happens either way. A character reset hides the
 * mesh, clears the particles and rearms the trigger.
 */
using UnityEngine;
using System.Collections;
using System;

public class Boss_3_InstantiateProjectileTrigger : MonoBehaviour
{
    public static event Action OnInstantiateProjectile;

    /// <summary>
    /// Eventi boss ustunde mi tetiklenecek olan da yukselme tetiklensin mi
    /// </summary>
    public bool riseEnterEvent;
    public AnimationCurve animationCurve;

    float _speed = 1.75f;
    bool _hasTouched;
    GameObject _mesh;

    ParticleSystem _particle;

    float _startYPosition;
    float _tempYPos;
    float _meshStartYPosition = -7.79f;

    void Awake()
    {
        _mesh = transform.FindChild("_Mesh").gameObject;
        _particle = GetComponentInChildren<ParticleSystem>();
        // Single-core devices narrower than 800 pixels get one particle; all others get two.
        _particle.maxParticles = SetParticleCount(_particle);
        // Captured once, so moving the trigger later does not change the rise target.
        _startYPosition = transform.position.y;
    }

    void OnEnable()
    {
        GameManager.OnResetCharacter += Reset;
    }

    void OnDisable()
    {
        GameManager.OnResetCharacter -= Reset;
    }

    void Start()
    {
        _mesh.SetActive(false);
    }

    void OnTriggerEnter(Collider col)
    {
        if (col.CompareTag("Boss") && !_hasTouched)
        {
            _hasTouched = true;

            if (riseEnterEvent)
            {
                if (OnInstantiateProjectile != null)
                {
                    OnInstantiateProjectile();
                }
            }

            ActivateProjectile();
        }
    }

    void ActivateProjectile()
    {
        _mesh.SetActive(true);
        _particle.Play();
        StartCoroutine("ProjectileAnimation");
    }

    IEnumerator ProjectileAnimation()
    {
        float _t = 0;
        while (_t <= 1)
        {
            _t += Time.deltaTime * _speed;
            // _t grows by 1.75 per second, about 0.57 s in all. SmoothStep clamps t, so an
            // overshoot on the last frame still lands exactly on _startYPosition.
            _tempYPos = Mathf.SmoothStep(_meshStartYPosition, _startYPosition, _t);
            _mesh.transform.position = new Vector3(_mesh.transform.position.x, _tempYPos, _mesh.transform.position.z);
            yield return null;
        }
    }

    void Reset()
    {
        _mesh.SetActive(false);
        _particle.Stop();
        _particle.Clear();
        _hasTouched = false;
    }

    int SetParticleCount(ParticleSystem particle)
    {
        int _particleCount = 2;
        if (SystemInfo.processorCount == 1 && Screen.width < 800)
            _particleCount = 1;
        return _particleCount;
    }

}
