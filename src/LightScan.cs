/*
 * Swings its rotation sinusoidally about Z, casts a ray toward Point, and moves ScanSphere to the
 * hit on the Transfer layer.
 */
using UnityEngine;

public class LightScan : MonoBehaviour {

	public int anglePow=30;
	public GameObject ScanSphere;
	public Transform Point;
	LayerMask mask;
	[Range(0,2)]public float WavaSpeed=1f;
	private float _Angles=90;
	public float SpaceRange = 1;

	void Start()
	{
		mask = 1<<LayerMask.NameToLayer("Transfer");
	}

	void Update () {
		RaycastHit hit;
		if (Physics.Raycast(new Ray(transform.position,Point.position-transform.position),out hit,100, mask)) {
			ScanSphere.transform.position=hit.point;
			// Scale is squared distance divided by vertical offset, times SpaceRange, divided by
			// 3; for example, 18 over 2 over 3 gives 3.
			ScanSphere.transform.localScale=Vector3.one*SpaceRange*Vector3.SqrMagnitude(hit.point-transform.position)/Mathf.Abs(hit.point.y-transform.position.y)/3;
		}
		LightWava ();

	}

	void LightWava()
	{
		_Angles = Mathf.Sin (Time.time * WavaSpeed) * anglePow;
		transform.rotation = Quaternion.Euler (new Vector3 (0,0,_Angles));
	}
}
