/*
 * Spins the object about its own z axis at -20 degrees per second only while a camera renders it,
 * by starting and stopping a coroutine.
 */
using System.Collections;
using UnityEngine;

public class NewContentUnlockRotate : MonoBehaviour
{
    private Transform _transform;
    private bool _isVisible = false;

    private float _speed = -20f;

    private void Awake()
    {
        this._transform = this.transform;
    }

    private void OnBecameVisible()
    {
        this._isVisible = true;
        // Starting by name lets StopCoroutine with the same name halt it; clearing _isVisible also
        // ends the loop.
        StartCoroutine("RotateObject");
    }

    private void OnBecameInvisible()
    {
        this._isVisible = false;
        StopCoroutine("RotateObject");
    }

    IEnumerator RotateObject()
    {
        while (this._isVisible)
        {
            this._transform.Rotate(Vector3.forward * Time.deltaTime * _speed);
            yield return null;
        }
    }
}
