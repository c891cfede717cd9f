/*
 * Raises a set of objects back into place the first time the player enters this trigger, and
 * re-arms the trigger on each character reset. Awake records each animated child's start position
 * and then moves it away by range along the chosen axis. On entry, one coroutine per object slides
 * it back by the curve-scaled range, with each start staggered by index. A second coroutine lowers
 * or hides the trigger object. Reset returns the objects to their moved-away positions, restores
 * the trigger object and re-arms the trigger.
 */
using UnityEngine;
using System.Collections;

public class ActionTrigger : MonoBehaviour 
{

    public  enum MoveDirection 
    { 
        Z,
        Y
    }
	
    public MoveDirection moveDirection;
    public float range;
    public bool reverse;
    public float speed;
    public AnimationCurve animationCurve;
    public float timeOffset;

    public GameObject triggerObject;
    /// <summary>
    /// When false, the trigger object is hidden and its collider disabled instead of sliding down.
    /// </summary>
    public bool moveTriggerDown;
    public float triggerMoveDownRange;
    public ParticleSystem particleFX;
	public bool createParticle=true;
    /// <summary>
    /// Armed at start and again by Reset; the first entry of the player clears it.
    /// </summary>
    bool _canHitDownBreak = true;
    /// <summary>
    /// Set while _canHitDownBreak is cleared on entry, and cleared again by Reset, so activation
    /// happens at most once per reset.
    /// </summary>
    bool _hasActivated;

    Transform[] _objectToAnimate;
    Vector3[] _startPosition;
    Vector3 _triggerStartPosition;

    Vector3 _directionVector;
    int _reverseMult;

    void Awake() 
    {
        // The animated objects are taken from a child named _ObjectToAnimate of this object's
        // parent, so the trigger must share a parent with that child.
        _objectToAnimate = transform.parent.FindChild("_ObjectToAnimate").GetChildsByName();

        _startPosition = new Vector3[_objectToAnimate.Length];

        _directionVector = moveDirection == MoveDirection.Y ? Vector3.up : Vector3.forward;
        // Reverse flips the sign of the displacement: with range 2 on Y, objects start 2 units
        // above their recorded position, or 2 below when reversed.
        _reverseMult = reverse ? -1 : 1;

        for (int i = 0; i < _objectToAnimate.Length; i++) 
        {
            _startPosition[i] = _objectToAnimate[i].localPosition;
            _objectToAnimate[i].localPosition = _startPosition[i] + _directionVector * range * _reverseMult;
        }

        _triggerStartPosition = triggerObject.transform.localPosition;
    }

	void OnEnable() 
    {
		GameManager.OnResetCharacter += Reset;
	}
	
	void OnDisable() 
    {
		GameManager.OnResetCharacter -= Reset;
	}

	void OnTriggerEnter(Collider col) 
    {
		if (col.CompareTag("Player") && _canHitDownBreak && !_hasActivated)
        {
            _canHitDownBreak = false;
            _hasActivated = true;
            ActivatePortal();
		}
	}

    void ActivatePortal() 
    {
        for (int i = 0; i< _objectToAnimate.Length; i++) 
        {
            StartCoroutine(MoveUp(_objectToAnimate[i], i));
        }

        StartCoroutine(MoveTriggerDown());
    }

    IEnumerator MoveUp(Transform meshTransform, int id) 
    {
        Vector3 _currentPosition = meshTransform.localPosition;
        Vector3 _finalPosition = _currentPosition;
        float _t = 0.0f;
        
        // Object i waits i times timeOffset seconds, so with timeOffset 0.2 the object with id 2
        // starts 0.4 seconds late.
        yield return new WaitForSeconds(id * timeOffset);

        // The loop lasts 1/speed seconds, so speed must be above zero for it to end; with speed 2
        // it runs half a second while _t * speed goes from 0 to about 1.
        while (_t < 1.0f / speed)
        {
            _t += Time.deltaTime;
            // Subtracts the curve value times the displacement from the moved-away position, so a
            // curve that ends at 1 lands the object on its recorded start.
            _finalPosition = _currentPosition - _directionVector * animationCurve.Evaluate(_t * speed) * range * _reverseMult;
            meshTransform.localPosition = _finalPosition;

            yield return null;
        }
    }

    IEnumerator MoveTriggerDown() 
    {
        Vector3 _currentPosition = triggerObject.transform.localPosition;
        Vector3 _finalPosition = _currentPosition - Vector3.up * triggerMoveDownRange;

        if (moveTriggerDown)
        {
            while (_currentPosition.y > _finalPosition.y)
            {
                // Moves 10 units per second, so a triggerMoveDownRange of 1 takes about a tenth of
                // a second; a range of zero or less skips the loop.
                _currentPosition.y = Mathf.MoveTowards(_currentPosition.y,_finalPosition.y, Time.deltaTime * 10.0f);
                triggerObject.transform.localPosition = _currentPosition;

                yield return null;
            }
        }
        else 
        {
            triggerObject.renderer.enabled = false;
            triggerObject.collider.enabled = false;
        }
    }

    /// <summary>
    /// Subscribed to character resets while enabled; it undoes the activation visually and clears
    /// both flags so the next player entry fires again.
    /// </summary>
    void Reset()
    {
        for (int i = 0; i < _objectToAnimate.Length; i++)
        {
            _objectToAnimate[i].localPosition = _startPosition[i] + _directionVector * range * _reverseMult;
        }

        if (moveTriggerDown)
        {
            triggerObject.transform.localPosition = _triggerStartPosition;
        }
        else 
        {
            triggerObject.renderer.enabled = true;
            triggerObject.collider.enabled = true;
        }

        _canHitDownBreak = true;
        _hasActivated = false;
    }
}
