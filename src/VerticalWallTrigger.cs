/*
 * At start, spawns one climb trigger spanning a stacked wall. It takes a MeshFilter under each of
 * the parent's children that has children of its own, centres the chosen prefab between the first
 * and last of them, and sets the collider height to the sum of their heights.
 */
using UnityEngine;

public class VerticalWallTrigger : MonoBehaviour
{
	[HideInInspector]
	public GameObject climbUpTrigger, climbDownTrigger;
	public enum TriggerDirection
	{
		Up = 0,
		Down = 1
	}
	public TriggerDirection triggerDirection;

	Vector3 centerCube, sizeCube;

	void Start()
	{
		// Sized for childCount - 1 meshes, so exactly one child of the parent must lack children;
		// otherwise the fill overflows or leaves nulls.
		MeshFilter[] _meshFilters = new MeshFilter[transform.parent.childCount-1];
		int _cnt = _meshFilters.Length;
		
		Transform[] _children = transform.parent.GetChildsByName();
		int i = 0;
		for (int j = 0; j < transform.parent.childCount; j++)
		{
			if (_children[j].childCount > 0)
			{
				_meshFilters[i] = _children[j].GetChildByName(0).gameObject.GetComponentInChildren<MeshFilter>();
				i++;
			}
		}
		
		Vector3 _totalRendererSize = Vector3.zero;
		for (int j = 0; j < _cnt; j++)
		{
			_totalRendererSize += _meshFilters[j].gameObject.renderer.bounds.size;
		}
		
		Vector3 _minVector = _meshFilters[0].transform.position - _meshFilters[0].gameObject.renderer.bounds.size/2;
		Vector3 _maxVector = _meshFilters[_cnt-1].transform.position + _meshFilters[_cnt-1].gameObject.renderer.bounds.size/2;
		
		// A first piece at y 0 and a last piece at y 10, both 2 high, span y -1 to 11 with a
		// centre of 5; x and z come from the first piece.
		Vector3 _centerVector3 = (_minVector + _maxVector)/2;
		_centerVector3.x = _meshFilters[0].transform.position.x;
		_centerVector3.z = _meshFilters[0].transform.parent.position.z;
		
		GameObject _colliderPref = triggerDirection == TriggerDirection.Up ? climbUpTrigger : climbDownTrigger;
		
		GameObject _parentCollider = Instantiate(_colliderPref, _centerVector3, Quaternion.identity) as GameObject;
		_parentCollider.transform.parent = transform.parent;
		
		BoxCollider _boxCollider = _parentCollider.GetComponent<BoxCollider>();
		_boxCollider.size = new Vector3(_boxCollider.size.x, _totalRendererSize.y, _boxCollider.size.z);
	}
}
