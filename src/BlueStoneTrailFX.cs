/*
 * MoveTrail starts a coroutine that tilts the object to a random X angle. For 0.75 seconds it then
 * steers forward toward the player model or the BlueStoneFxManager trail target, moving 40 units
 * per second. Afterwards it snaps to the player or back to its start position, so it can be
 * reused.
 */
using UnityEngine;
using System.Collections;

public class BlueStoneTrailFX : MonoBehaviour
{
    private Transform _transform;
    private Vector3 _startPosition;
    private Transform _PlayerPosition;

    private float _speed = 40f;
    private float _duration = 0.75f;

    private void Awake()
    {
        _transform = transform;
    }

    public void MoveTrail ()
    {
        StartCoroutine("MoveTrailFX");
    }

    private void Start()
    {
        _startPosition = _transform.position;
        // Looks up the spawned player by its instance name, the selected model name plus
        // "(Clone)". If no such object exists, .transform throws.
        _PlayerPosition = GameObject.Find(GameManager.inGameSelectModel + "(Clone)").transform;
    }


    private IEnumerator MoveTrailFX()
    {
        float _t = 0f;

        float _rndX = Random.Range(-60 , 60);
        Vector3 _newRot = new Vector3(_rndX , _transform.eulerAngles.y , _transform.eulerAngles.z);

        _transform.eulerAngles = _newRot; // Random yönü daçada paramız

        while (_t < _duration)
        {
            _t += Time.deltaTime;
            
            // RotateTowards takes radians, so the turn is capped at 18 radians per second.
            float _step = Time.deltaTime * 18f;

            Vector3 _targetDir;
            if (ItemManager.instance.mMagnetFoType == ItemManager.MagnetFoType.MagnetFo && ItemManager.instance.ItemSwitchTag3)
            {
                _targetDir = _PlayerPosition.position - _transform.position;
            }
            else
            {
                _targetDir = UnitySingleton<BlueStoneFxManager>.Instance.trailTarget - _transform.position;
            }

            Vector3 _newDir = Vector3.RotateTowards (_transform.forward, _targetDir, _step, 0f); // Hedef yöne doğru köğüsel daçmayı yöne bağlar (hedef vektörü oyuncu gibi bir noktaya ayarlanabilir)

            _transform.rotation = Quaternion.LookRotation(_newDir); // Rotation atamayı sağlar                                     

            _transform.Translate(Vector3.forward * Time.deltaTime * _speed);  // Hareketi sağlar
            yield return null;
        }

        // The magnet condition is checked again here, so a change during flight decides where the
        // trail ends.
        if (ItemManager.instance.mMagnetFoType == ItemManager.MagnetFoType.MagnetFo && ItemManager.instance.ItemSwitchTag3)
        {
            _transform.position = _PlayerPosition.position;
        }
        else
        {
            _transform.position = _startPosition;
        }
    }
}
