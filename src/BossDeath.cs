/*
 * Hides the boss when its MoveAlongPath reports the end of the path, by turning off every
 * MeshRenderer on this object and its children.
 */
using UnityEngine;

public class BossDeath : MonoBehaviour {

    MoveAlongPath _moveAlongPath;


    void Awake()
    {
        _moveAlongPath = GetComponent<MoveAlongPath>();
    }

    void OnEnable()
    {
        _moveAlongPath.OnEndOfThePath += EndOfPath;
        GameManager.OnResetCharacter += Reset;
    }

    void OnDisable()
    {
        _moveAlongPath.OnEndOfThePath -= EndOfPath;
        GameManager.OnResetCharacter -= Reset;
    }

    void EndOfPath()
    {
        DisableMesh();
    }

    void Reset()
    {

    }


    void DisableMesh()
    {
        // Renderers are only disabled, so the objects, colliders and scripts stay active.
        foreach (MeshRenderer item in gameObject.GetComponentsInChildren< MeshRenderer>())
        {
            item.enabled = false;
        }
    }

}
