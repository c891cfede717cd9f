/*
 * Spins the attached object about its own y axis; the speed, -75 degrees per second by default, is
 * settable in the Inspector.
 */
using UnityEngine;

public class LoadingCircleRotate : MonoBehaviour
{
    private Transform _transform;
    public float _speed = -75f;

    private void Awake()
    {
        this._transform = this.transform;
    }

    private void Update()
    {
        this._transform.Rotate(Vector3.up * Time.deltaTime * this._speed);
    }
}
