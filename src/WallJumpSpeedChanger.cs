/*
 * Sets the player's wall-jump speeds on contact, taken either from the inspector or from
 * per-direction defaults chosen once in Awake.
 */
using UnityEngine;

public class WallJumpSpeedChanger : MonoBehaviour{
    public enum Direction{
        Up,
        Down
    }
    public Direction direction;
    public float wallJumpVSpeed;
    public float wallJumpHSpeed;
    private PlayerMotor _playerMotor;
    public bool useDefaults = true;
    public float wallJumpVSpeedUpDefault = 8.0f;
    public float wallJumpHSpeedUpDefault = 20.0f;
    public float wallJumpVSpeedDownDefault = -1.0f;
    public float wallJumpHSpeedDownDefault = 20.0f;
	/// <summary>
	/// Awake this instance.
	/// </summary>
	private void Awake(){
        // With useDefaults on, the inspector speeds are overwritten: Up gives 8 vertical and 20
        // horizontal, and Down gives −1 vertical and 20 horizontal, unless those default fields
        // were changed in the inspector.
        if (useDefaults){
            switch (direction){
                case Direction.Up:
                    wallJumpVSpeed = wallJumpVSpeedUpDefault;
                    wallJumpHSpeed = wallJumpHSpeedUpDefault;
                break;

                case Direction.Down:
                    wallJumpVSpeed = wallJumpVSpeedDownDefault;
                    wallJumpHSpeed = wallJumpHSpeedDownDefault;
                break;
            }
        }
	}

	/// <summary>
	/// Start this instance.
	/// </summary>
	private void Start(){
		GameObject go = CharacterSpawner.instances.inGamePlayerClone;
		if(go){
			_playerMotor = go.GetComponent<PlayerMotor>();
		}
	}

	/// <summary>
	/// Raises the trigger enter event.
	/// </summary>
	/// <param name="col">Col.</param>
	private void OnTriggerEnter(Collider col){
		if(col.tag == "Player"){
			// Overwrites the motor's fields on every entry; nothing here restores the previous
			// values on exit.
			_playerMotor.wallJumpVSpeed = wallJumpVSpeed;
			_playerMotor.wallJumpHSpeed = wallJumpHSpeed;
		}
	}
}
