/*
 * Pops the object in from 1.5 times its scale over 0.3 seconds and plays its particle effect.
 */
using UnityEngine;
using DG.Tweening;

public class StarFX : MonoBehaviour {
    public ParticleSystem particleFX;
    
	void Start () {
        transform.DOScale(1.5f, 0.3f).From().SetEase(Ease.OutQuint);
        particleFX.Play();
	}
	
}
