using UnityEngine;

/// <summary>
/// Copies the target's position while temp lies between the two limits.
/// </summary>
public class CameraFollow : MonoBehaviour {
	public Transform rightLimit,leftLimit;
	public Transform Target;
	private Vector3 temp;
	void Update () {
		if (temp.x > rightLimit.position.x || temp.x<leftLimit.position.x) {
			return;
		}
		transform.position = Target.position;
	}
}
