/*
 * Drives a jump along the depth axis using two triggers under one parent: a Start trigger tied to
 * a _Mushroom object and an End trigger named ZJumpingPad_EndTrigger tied to _Leafs. Each trigger
 * fires once, raising static events with the direction, speeds and a flattened forward vector,
 * plays its animations and particles, then disables its collider. GameManager's reset rewinds the
 * animations and re-enables the collider.
 */
using System.Collections;
using System;
using UnityEngine;

public class ZJumpingPad : MonoBehaviour{
    public static event Action<int> OnZJumpStartState;
    public static event Action<int> OnZJumpEndState;
    public static event Action<float, float, bool> OnZPadJumpStart;
    public static event Action<Vector3> OnZPadJumpEnd;
    public static event Action<Vector3> CurrentForwardVector;


    public enum State{
        Start,
        End
    }
    public enum MovingDirection{
        /// <summary>
        /// Cast to int for the start and end state events, which gives −1 or 1.
        /// </summary>
        Backward = -1,
        Forward = 1
    }

    public State state ;
    public MovingDirection movingDirection;
    public bool reverseDirection;
    public float jumpingPadVSpeed;
    public float jumpingPadHSpeed;
    public AudioClip sfx;
    public GameObject mushroomFx;
    public GameObject bigLeafFX;

    private Animation _zJumpPadMushroomAnimation;
    private Animation[] _bigLeafAnimation;
    private Transform _zJumpEnd;
    private Vector3 _forwardVector;

    private ParticleSystem _mushroomParticleFX;
    private ParticleSystem _bigLeafParticleFX;

	/// <summary>
	/// Awake this instance.
	/// </summary>
	private void Awake(){
        // The parent must contain children named ZJumpingPad_EndTrigger, _Mushroom and _Leafs, or
        // these lookups return null.
        _zJumpEnd = transform.parent.FindChild("ZJumpingPad_EndTrigger");

        _zJumpPadMushroomAnimation = transform.parent.FindChild("_Mushroom").gameObject.GetComponentInChildren<Animation>();
        _bigLeafAnimation = transform.parent.FindChild("_Leafs").GetComponentsInChildren<Animation>();
        // End triggers use a fixed world right vector; Start triggers compute theirs on contact.
        if(state == State.End){
		    _forwardVector = Vector3.right;
	    }
	}

	/// <summary>
	/// Raises the enable event.
	/// </summary>
	private void OnEnable(){
		GameManager.OnResetCharacter += Reset;
	}

	/// <summary>
	/// Raises the disable event.
	/// </summary>
	private void OnDisable(){
		GameManager.OnResetCharacter -= Reset;
	}

	/// <summary>
	/// Start this instance.
	/// </summary>
	private void Start(){
		// Each trigger instantiates only its own effect, so _mushroomParticleFX exists only on
		// Start triggers and _bigLeafParticleFX only on End triggers.
		if(state == State.Start){
			var fx = Instantiate(mushroomFx) as GameObject;
			var parent = transform.parent.FindChild("_Mushroom");
			var trans = parent.gameObject.GetComponentInChildren<Animation>().transform;

			fx.transform.parent = parent;
			// Places the effect on the mushroom's animated child with matching rotation, so it
			// appears where the scale animation plays.
			fx.transform.rotation = trans.rotation;
			fx.transform.position = trans.position;

			_mushroomParticleFX = fx.GetComponentInChildren<ParticleSystem>();
		}
		else if(state == State.End){
			var fx = Instantiate(bigLeafFX) as GameObject;
			var parent = transform.parent.FindChild("_Leafs");

			fx.transform.parent = parent;
			fx.transform.rotation = transform.parent.FindChild("ZJumpingPad_EndTrigger").rotation;
			fx.transform.position = transform.parent.FindChild("ZJumpingPad_EndTrigger").position;

			_bigLeafParticleFX = fx.GetComponentInChildren<ParticleSystem>();
		}
	}

	/// <summary>
	/// Raises the trigger enter event.
	/// </summary>
	/// <param name="col">Col.</param>
	private void OnTriggerEnter(Collider col){
		if(col.tag == "Player"){
			if(state == State.Start){ 
				// This is the vector from the player to the end trigger with y zeroed; for
				// example, end at (10, 2, 5) and player at (4, 0, 1) gives (6, 0, 4).
				_forwardVector = _zJumpEnd.position - col.transform.position;
				_forwardVector = new Vector3(_forwardVector.x,0f,_forwardVector.z);
			}
            // Raised for both states before the state-specific events, so subscribers receive the
            // forward vector first.
            if (ZJumpingPad.CurrentForwardVector != null){
			    ZJumpingPad.CurrentForwardVector(_forwardVector);
			}
            

			if(state == State.Start)
			{
                if (ZJumpingPad.OnZJumpStartState != null){
				    ZJumpingPad.OnZJumpStartState((int)movingDirection);
                }
                if (ZJumpingPad.OnZPadJumpStart != null){
			        ZJumpingPad.OnZPadJumpStart(jumpingPadVSpeed,jumpingPadHSpeed,reverseDirection);
                }
				PlayStartAnimations();
				PlayMushroomFX();
			}
			else if(state == State.End)
			{
                if (ZJumpingPad.OnZJumpEndState != null){
				    ZJumpingPad.OnZJumpEndState((int)movingDirection);
                }
                if (ZJumpingPad.OnZPadJumpEnd != null){
			        ZJumpingPad.OnZPadJumpEnd(transform.position);
                }
				PlayEndAnimations();
				PlayBigLeafFX();
			}
			// Disabling the collider makes the trigger one-shot until Reset re-enables it.
			collider.enabled = false;
		}
	}

	/// <summary>
	/// Plays the start animations.
	/// </summary>
	private void PlayStartAnimations(){
		_zJumpPadMushroomAnimation.Play("ZPadTopScale");
		AudioManager.Instance.PlaySFX(sfx, SoundType.SFX);
	}

	private void PlayMushroomFX(){
		_mushroomParticleFX.Play();
	}

	private void PlayBigLeafFX(){
		_bigLeafParticleFX.Play();
	}

	/// <summary>
	/// Plays the end animations.
	/// </summary>
	private void PlayEndAnimations(){
        StartCoroutine("PlayLeafAnimation");
	}

    private IEnumerator PlayLeafAnimation()
    {
        for (var i = 0; i < _bigLeafAnimation.Length; i++){
            _bigLeafAnimation[i].Play("BigLeaf");
            // Leaves start 0.05 seconds apart; with four leaves, the last starts 0.15 seconds
            // after the first.
            yield return new WaitForSeconds(0.05f);
        }
    }

	/// <summary>
	/// Reset this instance.
	/// </summary>
	private void Reset(){
		// Enabling the state, setting time 0 and calling Sample applies the first frame as a pose;
		// disabling it afterwards stops it from playing on.
		_zJumpPadMushroomAnimation["ZPadTopScale"].enabled = true;
		_zJumpPadMushroomAnimation["ZPadTopScale"].time = 0;
		_zJumpPadMushroomAnimation.Sample();
		_zJumpPadMushroomAnimation["ZPadTopScale"].enabled = false;

		for (int i = 0; i < _bigLeafAnimation.Length; i++){
			_bigLeafAnimation[i]["BigLeaf"].enabled = true;
			_bigLeafAnimation[i]["BigLeaf"].time = 0;
			_bigLeafAnimation[i].Sample();
			_bigLeafAnimation[i]["BigLeaf"].enabled = false;
		}
		
		// Re-arms the trigger after the rewind.
		collider.enabled = true;
	}
}
