/*
 * Holds ordered waypoints and helps callers step along them. GetPointIndex moves the index to the
 * neighbour once the point is within squared distance 9 of it. GetNextPoint moves a point toward
 * the neighbour by at most 3 units. GetPoint returns (-1,-1,-1) past the end.
 */
using UnityEngine;

public class PathManager : MonoBehaviour {
	public static PathManager _Instance;

	public GameObject[] Path;
	Vector3 topVector;

	void Awake () {
		topVector = -Vector3.one;
		_Instance = this;
	}

	void Update () {
		for (int i = 0; i < Path.Length-1; i++) {
			Debug.DrawLine(Path[i].transform.position,Path[i+1].transform.position,Color.red);
		}
	}

	public Vector3 GetPoint(int index)
	{
		if (index < Path.Length) {
			return Path[index].transform.position;
		}
		return topVector;
	}

	public int GetPointIndex(int index,Vector3 point,bool isTop,out float distance)
	{
		if (isTop) 
		{
			if (index <Path.Length-1) 
			{
				// Example: 2 units from the next waypoint gives distance 4, which is under 9, so
				// index+1 is returned.
				distance = Vector3.SqrMagnitude(point-Path[index+1].transform.position);
				if (distance>9) {
					return index;
				}
				return index+1;
			}
			distance=0;
			return index;
		}
		else 
		{
			if (index >0) 
			{
				distance = Vector3.SqrMagnitude(point-Path[index-1].transform.position);
				if (distance>9) {
					return index;
				}
				return index-1;
			}
			distance = 0;
			return 0;
		}
	}

	public Vector3 GetNextPoint(int index, Vector3 point ,bool isForward,float distance)
	{
		// Distance arrives squared, so the root gives units: distance 4 moves 2 units, while
		// distance 16 is capped at 3.
		float sqrt = Mathf.Sqrt(distance);
		int right = Mathf.Clamp(index+1,0,Path.Length-1);
		int left = Mathf.Clamp(index-1,0,Path.Length-1);
		if (isForward) {

			if (sqrt>=3) {
				point+=(Path[right].transform.position-Path[index].transform.position).normalized*3;
			}
			else
			{
				point+=(Path[right].transform.position-Path[index].transform.position).normalized*sqrt;
			}
		}
		else
		{
			if (sqrt>=3) {
				point+=(Path[left].transform.position-Path[index].transform.position).normalized*3;
			}
			else
			{
				point+=(Path[left].transform.position-Path[index].transform.position).normalized*sqrt;
			}
		}
		return point;
	}
}
