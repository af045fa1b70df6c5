// Stands in for the Standard Assets' SmoothLookAt: turns its object toward the target after each
// frame, gradually when smooth.
using UnityEngine;

public class SmoothLookAt : MonoBehaviour {
	public Transform target;
	public float damping = 6f;
	public bool smooth = true;

	private void LateUpdate() {
		if (target == null) return;
		Quaternion look = Quaternion.LookRotation(target.position - transform.position);
		transform.rotation = smooth ? Quaternion.Slerp(transform.rotation, look, damping * Time.deltaTime) : look;
	}
}
