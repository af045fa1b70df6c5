/*
 * Once its coroutine is started, waits waitDuration seconds and then plays the CruiseOut clip of
 * the required Animation.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(Animation))]
public class ShipManager : MonoBehaviour {
	public float waitDuration;

	private void Start () {
	
	}
	
	private void Update () {
	
	}
	
	private IEnumerator WaitAndLeave() {
		yield return new WaitForSeconds(waitDuration);
		animation.Play("CruiseOut");
	}
}
