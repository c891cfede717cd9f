/*
 * Spins the attached object about its own z axis at -20 degrees per second, independent of frame
 * rate.
 */
using UnityEngine;

public class GuiSunShineRotate : MonoBehaviour
{
    private Transform _transform;

    private float _speed = -20f;

    private void Awake()
    {
        this._transform = this.transform;
    }


    private void Update()
    {
        this._transform.Rotate(Vector3.forward * Time.deltaTime * this._speed);
    }
}
