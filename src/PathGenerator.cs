/*
 * Builds a path as a dense point array through the transforms that
 * GetChildsByComponent("Waypoint") returns from the parent. Awake fills allPoints with
 * numberOfPoints samples per pair of neighbouring waypoints, using either a cubic Hermite curve or
 * chained quadratic curves, and stores the first waypoint as startPoint. In debug builds the gizmo
 * pass draws the points and rebuilds them from the waypoints' current positions.
 */
using UnityEngine;

public class PathGenerator : MonoBehaviour
{
	public int numberOfPoints;
	[HideInInspector]
	public Vector3[] allPoints;
	[HideInInspector]
	public Vector3 startPoint;
	private Transform[] controlPoints;

	public CurveType curveType;

	public enum CurveType
	{
		Bezier = 0,
		Spline = 1
	};

	public bool drawGizmos = true;

	void Awake()
	{
		controlPoints = GetTransforms();
		// 4 waypoints with numberOfPoints 10 give 3 × 10 = 30 points.
		allPoints = new Vector3[(controlPoints.Length - 1) * numberOfPoints];
		
		if (curveType == CurveType.Bezier)
		{
			Bezier();
		}
		else if (curveType == CurveType.Spline)
		{
			Spline();
		}
		
		GetTransforms();
		startPoint = controlPoints[0].position;
	}
	
	void OnDrawGizmos()
	{
		if (Debug.isDebugBuild && drawGizmos)
		{
			controlPoints = GetTransforms();
		
			for (int i = 0; i < allPoints.Length - 1; i++)
			{
				Gizmos.color = Color.white;
				Gizmos.DrawLine(allPoints[i], allPoints[i+1]);
				
				Gizmos.color = Color.red;
				Gizmos.DrawSphere(allPoints[i], 0.5f);
			}
			
			// Drawing used the previous array, so this rebuild shows on the next repaint.
			allPoints = new Vector3[(controlPoints.Length - 1) * numberOfPoints];
			
			if (curveType == CurveType.Bezier)
			{
				Bezier();
			}
			else if (curveType == CurveType.Spline)
			{
				Spline();
			}
		}
	}

	Transform[] GetTransforms()
	{
		return transform
				.parent
				.GetChildsByComponent("Waypoint");
	}

	void Bezier()
	{
		for (int i = 0; i < controlPoints.Length - 1; i++)
		{
			// A missing neighbour stops the build and leaves later entries as they were, which is
			// zero after Awake's fresh array.
			if (controlPoints[i] == null || controlPoints[i+1] == null || (((i > 0) && (controlPoints[i-1] == null))) || ((i < controlPoints.Length - 2) && controlPoints[i+2] == null))
			{
				return;
			}

			Vector3 p0 = controlPoints[i].position;
			Vector3 p1 = controlPoints[i + 1].position;
			Vector3 m0;
			// Interior tangents are half the span from the previous to the next waypoint; at the
			// ends the segment's own chord is used.
			if (i > 0)
				m0 = 0.5f*(controlPoints[i + 1].position - controlPoints[i - 1].position);
			else
				m0 = (controlPoints[i + 1].position - controlPoints[i].position);
			Vector3 m1;
			if (i < controlPoints.Length - 2)
				m1 = 0.5f*(controlPoints[i + 2].position - controlPoints[i].position);
			else
				m1 = (controlPoints[i + 1].position - controlPoints[i].position);
			Vector3 pos;
			float t;
			float pointStep = 1.0f/numberOfPoints;
			
			// Other segments stop before t = 1, where the next segment starts; the last one
			// spreads its samples all the way to t = 1. With 10 points, t ends at 0.9 elsewhere
			// but at 9 × 1/9 = 1 here.
			if(i == controlPoints.Length - 2)
			{
				pointStep = 1.0f/(numberOfPoints - 1.0f);
			}
			
			for(int j = 0; j < numberOfPoints; j++)
			{
				t = j * pointStep;
				pos = (2.0f*t*t*t - 3.0f*t*t + 1.0f)*p0 
						+ (t*t*t - 2.0f*t*t + t)*m0 
						+ (-2.0f*t*t*t + 3.0f*t*t)*p1 
						+ (t*t*t - t*t)*m1;
				allPoints[j + i * numberOfPoints] = pos;
			}
		}
	}

	void Spline()
	{
		Vector3 p0 = Vector3.zero;
		Vector3 p1 = Vector3.zero;
		Vector3 p2 = Vector3.zero;
		
		for (int i = 0; i < controlPoints.Length - 1; i++)
		{
			if (controlPoints[i] == null || controlPoints[i+1] == null || (((i > 0) && (controlPoints[i-1] == null))) || ((i < controlPoints.Length - 2) && (controlPoints[i+2] == null)) )
			{
				return;
			}
			
			p1 = controlPoints[i + 1].position;
			// Each segment runs from the midpoint before waypoint i+1 to the midpoint after it,
			// with waypoint i+1 pulling the curve. The first segment starts on waypoint 0, and the
			// last ends on the final waypoint.
			if (i > 0)
				p0 = 0.5f*(controlPoints[i].position + controlPoints[i + 1].position);
			else
				p0 = 0.5f*(controlPoints[i].position + controlPoints[i].position);
			if (i < controlPoints.Length - 1)
				p1 = controlPoints[i + 1].position;
			else
				p1 = controlPoints[i].position;
			if (i < controlPoints.Length - 2)
				p2 = 0.5f*(controlPoints[i + 1].position + controlPoints[i + 2].position);
			else if (i < controlPoints.Length - 1)
				p2 = 0.5f*(controlPoints[i + 1].position + controlPoints[i + 1].position);
					
			Vector3 pos;
			float t;
			float pointStep = 1.0f/numberOfPoints;
			
			if(i == controlPoints.Length - 2)
			{
				pointStep = 1.0f/(numberOfPoints - 1.0f);
			}
			
			for(int j = 0; j < numberOfPoints; j++)
			{
				t = j * pointStep;
				pos = (1-t)*(1-t)*p0 + 2*(1-t)*t*p1 + t*t*p2;
				allPoints[j + i * numberOfPoints] = pos;
			}
		}
	}

	public float TotalLength()
	{
		float _length = 0;
		for (int i = 0; i < allPoints.Length-1; i++)
		{
			_length += Vector3.Distance(allPoints[i], allPoints[i + 1]);
		}
		
		return _length;
	}

	public float BaseDistance()
	{
		Vector3 _p0 = controlPoints[0].position;
		Vector3 _p1 = controlPoints[controlPoints.Length-1].position;
		
		return Vector3.Distance(_p0, _p1);
	}
}
