/*
 * On the first touch by an object tagged Boss, announces OnInstantiateProjectile, shows the hidden
 * _Mesh child, plays its particles and grows the mesh along animationCurve.
 * GameManager.OnResetCharacter hides everything again and rearms the trigger.
 */
using UnityEngine;
using System.Collections;
using System;

public class Boss_2_InstantiateProjectileTrigger : MonoBehaviour
{
    public static event Action OnInstantiateProjectile;

    public AnimationCurve animationCurve;

    bool _hasTouched;
    GameObject _mesh;

    float _speed = 1.25f;
    float _hitTime;

    ParticleSystem _particle;

    void Awake()
    {
        // A direct child named _Mesh is required here.
        _mesh = transform.FindChild("_Mesh").gameObject;
        _particle = GetComponentInChildren<ParticleSystem>();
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

            if (OnInstantiateProjectile != null)
            {
                OnInstantiateProjectile();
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
        _hitTime = Time.time;
        float _t = 0;
        // _t grows by 1.25 per second, so the loop runs about 0.8 s. The scale reads the curve at
        // elapsed time × 1.25, which covers roughly the same 0 to 1 range.
        while (_t <= 1)
        {
            _t += Time.deltaTime * _speed;
            _mesh.transform.localScale = Vector3.one * (animationCurve.Evaluate((Time.time - _hitTime) * _speed));
            yield return null;
        }
         
    }

    void Reset()
    {
        _mesh.SetActive(false); 
        _particle.Stop();
        _particle.Clear();
        _hasTouched = false;
        _hitTime = 0;
    }
}
