/*
 * Any collider entering the cockpit trigger requests the second part of the special ending, which
 * runs at most once.
 */
using UnityEngine;

public class SpaceShipCockpit : MonoBehaviour {
	
	public GameObject cockpitCamera;

	private void Start() {
		
	}
	
	private void Update() {
		
	}

	protected void OnTriggerEnter(Collider col) {
		EndingManager.PlaySpecialEndingPart2();
	}
}
