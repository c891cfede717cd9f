/*
 * A mid-level bounce pad. On player contact it can reverse the player, copies its vertical and
 * horizontal speeds into the motor, starts the pad jump on both motor and state, animates the
 * mushroom and plays a sound, without raising any event.
 */
using UnityEngine;

public class JumpingPadSpeedChanger : MonoBehaviour{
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
			// Assigned before the PadJump calls, so any read of these fields during the jump sees
			// this pad's values.
			_playerMotor.jumpingPadVSpeed = jumpingPadVSpeed;
			_playerMotor.jumpingPadHSpeed = jumpingPadHSpeed;
			_playerMotor.PadJump();
			_playerState.PadJump();
			_mushroomAnimation.PlayMushroomAnimation();

            AudioManager.Instance.PlaySFX(sfx, SoundType.SFX);
		}
	}
}
