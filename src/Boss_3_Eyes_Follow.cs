/*
 * Points this transform at the player every frame, using the player clone cached in Start.
 */
using UnityEngine;

public class Boss_3_Eyes_Follow : MonoBehaviour
{
    Transform _player;
    Transform _transform;

    void Start()
    {
        _transform = transform;
        _player = CharacterSpawner.instances.inGamePlayerClone.transform;
    }

    void Update()
    {
        _transform.LookAt(_player);
    }
}
