/*
 * Launches the player off the level-ending mushroom. On contact it hands its jump speeds to the
 * player's motor, triggers the jump and the final-jump state, animates the mushroom, raises
 * OnFinalJump and plays a sound.
 */
using System;
using UnityEngine;

public class EndOfLevelJumpingPad : MonoBehaviour{
    public static event Action OnFinalJump;

    public bool reverseDirection;
    public float jumpingPadVSpeed;
    public float jumpingPadHSpeed;
    public AudioClip sfx;
    private PlayerMotor _playerMotor;
    private PlayerState _playerState;

    private MushroomAnimation _mushroomAnimation;

	/// <summary>
	/// Awake this instance.
	/// </summary>
	private void Awake(){
        _mushroomAnimation = GetComponent<MushroomAnimation>();
	}
	
	/// <summary>
	/// Start this instance.
	/// </summary>
	private void Start(){
        // The player clone must exist when Start runs; otherwise the motor and state stay unset
        // for OnTriggerEnter.
        GameObject go = CharacterSpawner.instances.inGamePlayerClone;
        if (go){
            _playerMotor = go.GetComponent<PlayerMotor>();
            _playerState = go.GetComponent<PlayerState>();
        }
	}
	
	/// <summary>
	/// Raises the trigger enter event.
	/// </summary>
	/// <param name="col">Col.</param>
	private void OnTriggerEnter(Collider col){
		if(col.tag == "Player"){
			if(reverseDirection){
                _playerMotor.ReverseDirection();
            }
			// The speeds are written before PadJump so the jump uses this pad's values; any
			// reversal comes before both.
			_playerMotor.jumpingPadVSpeed = jumpingPadVSpeed;
			_playerMotor.jumpingPadHSpeed = jumpingPadHSpeed;
			_playerMotor.PadJump();
			_playerState.FinalJump();
			_mushroomAnimation.PlayMushroomAnimation();

            if (EndOfLevelJumpingPad.OnFinalJump != null){
                EndOfLevelJumpingPad.OnFinalJump();
            }

			AudioManager.Instance.PlaySFX(sfx, SoundType.SFX);
		}
	}
}
