using UnityEngine;

public class Animator : MonoBehaviour {

	private float startTime;
	
	private Transform tr;
	
	public float xStartPosition = -1f;
	public float xEndPosition = 0.5f;
	
	public float speed = 1f;
	
	// Use this for initialization
	void Start () {
		startTime = Time.time;
		tr = transform;
	}
	
	// Update is called once per frame
	void Update () {
		// Lerp clamps its fraction to 0..1, so x stops at xEndPosition after 1/speed seconds. For
		// example, speed 2 arrives after 0.5 s.
		tr.position = new Vector3(Mathf.Lerp(xStartPosition, xEndPosition, (Time.time - startTime) * speed), tr.position.y, tr.position.z);
	}
}
