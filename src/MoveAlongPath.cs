using System;
using UnityEngine;

/// <summary>
/// Carries a boss along a PathGenerator's points at speed, which its Boss_N_Follow writes every
/// frame, and raises OnEndOfThePath once at the last point. Speed counts along the straight span of
/// the path, so the boss keeps pace on x with a player running at the same speed. Points the boss
/// has been pushed past by its follow script are skipped. A reset puts it back at the path's start,
/// or at "_BossResetPoint" beside it once a checkpoint is reached.
/// </summary>
public class MoveAlongPath : MonoBehaviour
{
	public event Action OnEndOfThePath;

	public PathGenerator path;
	[HideInInspector]
	public float speed;

	private Transform _transform;
	private int _index;
	private bool _ended;
	private bool _checkPointReached;
	private float _pathRatio = 1f;

	private void Awake()
	{
		_transform = transform;
	}

	private void OnEnable()
	{
		GameManager.OnResetCharacter += Reset;
		CheckPointTrigger.OnActivateCheckPoint += CheckPoint;
	}

	private void OnDisable()
	{
		GameManager.OnResetCharacter -= Reset;
		CheckPointTrigger.OnActivateCheckPoint -= CheckPoint;
	}

	private void Start()
	{
		if (path == null) {
			path = FindObjectOfType(typeof(PathGenerator)) as PathGenerator;
		}
		if (path.BaseDistance() > 0) {
			_pathRatio = path.TotalLength() / path.BaseDistance();
		}
		PlaceAt(path.startPoint);
	}

	private void Update()
	{
		if (_ended) {
			return;
		}
		Vector3[] points = path.allPoints;
		Vector3 pos = _transform.position;
		float step = Mathf.Max(0f, speed * _pathRatio * Time.deltaTime);

		while (_index < points.Length) {
			if (!Passed(pos)) {
				float distance = Vector3.Distance(pos, points[_index]);
				if (distance > step) {
					pos = Vector3.MoveTowards(pos, points[_index], step);
					break;
				}
				step -= distance;
				pos = points[_index];
			}
			_index++;
		}
		_transform.position = pos;

		if (_index >= points.Length) {
			_ended = true;
			if (OnEndOfThePath != null) {
				OnEndOfThePath();
			}
		}
	}

	/// <summary>
	/// True when pos lies beyond the current point along the segment leading to it.
	/// </summary>
	private bool Passed(Vector3 pos)
	{
		Vector3[] points = path.allPoints;
		return _index > 0 && Vector3.Dot(points[_index] - points[_index - 1], pos - points[_index]) > 0;
	}

	/// <summary>
	/// Moves to position and heads on from the path point nearest to it.
	/// </summary>
	private void PlaceAt(Vector3 position)
	{
		Vector3[] points = path.allPoints;
		_transform.position = position;
		_index = 0;
		for (int i = 1; i < points.Length; i++) {
			if (Vector3.Distance(points[i], position) < Vector3.Distance(points[_index], position)) {
				_index = i;
			}
		}
		_ended = false;
	}

	private void CheckPoint(int id)
	{
		_checkPointReached = true;
	}

	private void Reset()
	{
		Transform resetPoint = _transform.parent != null ? _transform.parent.Find("_BossResetPoint") : null;
		PlaceAt(_checkPointReached && resetPoint != null ? resetPoint.position : path.startPoint);
	}
}
