/*
 * Holds a character's skinned mesh and its free and gold skin materials.
 */
using UnityEngine;

public class RoleConfig : MonoBehaviour {

	public SkinnedMeshRenderer characterMesh;
	public Material freeSkin;
	public Material goldSkin;

	void Start () {
	
	}
}
