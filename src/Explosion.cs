/*
 * Holds the child pieces in place until Exp is called, then lets them fall and pushes every
 * rigidbody within radius away from this object's position.
 */
using UnityEngine;

public class Explosion : MonoBehaviour 
{
	public static Explosion instance;
	
	public float radius = 100;
    public float power = 500;
	
	private void Start()
	{
		instance = this;
		// Each direct child must carry a Rigidbody; gravity stays off so the pieces hang in place
		// until Exp.
		foreach(Transform t in transform)
		{
            var _fgmRigid = t.GetComponent<Rigidbody>();
			_fgmRigid.useGravity = false;
		}
	}
	
	public void Exp()
	{	
		foreach(Transform t in transform)
		{
			// Each piece gets its own random mass between 0.5 and 2.5, so the same push moves the
			// pieces by different amounts.
			float _thisMass = UnityEngine.Random.Range(0.5f, 2.5f);
            var _rgd = t.GetComponent<Rigidbody>();
			_rgd.useGravity = true;
			_rgd.mass = _thisMass;
		}
        Vector3 explosionPos = transform.position;
        Collider[] colliders = Physics.OverlapSphere(explosionPos, radius);
        foreach (Collider hit in colliders)
        {
            if (!hit) continue;
            if (hit.rigidbody)
            {
                hit.rigidbody.AddExplosionForce(power, explosionPos, radius, 3.0F);
            }
        }
	}
}
