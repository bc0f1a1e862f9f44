using UnityEngine;

/// <summary>
/// Copies the target's position while the target lies between the two limits.
/// </summary>
public class CameraFollow : MonoBehaviour {
	public Transform rightLimit,leftLimit;
	public Transform Target;
	private Vector3 temp;
	void Update () {
		temp = Target.position;
		if (temp.x > rightLimit.position.x || temp.x<leftLimit.position.x) {
			return;
		}
		transform.position = Target.position;
	}
}
