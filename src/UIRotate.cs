/*
 * Spins this object about its local z axis at speed degrees per second, independent of frame rate.
 */
using UnityEngine;

public class UIRotate : MonoBehaviour {

    private Transform trans;
    public float speed = 10f;

    void Start()
    {
        trans = GetComponent<Transform>();
    }

    void Update()
    {
        trans.Rotate(new Vector3(0, 0, Time.deltaTime * speed));
    }
}
