/*
 * Gives the player the matchbox on contact and removes the box from the scene.
 */
using UnityEngine;

public class MatchBox : PlayerInteractionBehaviour {
	private void Start() {
		
	}
	
	private void Update() {
		
	}
	
	protected void OnTriggerEnter(Collider col) {
		if(col.gameObject.tag == "Player") {
			playerInventory.MatchPickup();
			Destroy(gameObject);
		}
	}
}
