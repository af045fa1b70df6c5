/*
 * Spins the collectible coconut on all three axes. When the player touches it, it adds the coconut
 * to the inventory and removes itself from the scene.
 */
using UnityEngine;

public class MagicCoconut : PlayerInteractionBehaviour {
	public float rotationSpeed = 100.0f;
	
	private void Start() {
		
	}
	
	private void Update() {
		gameObject.transform.Rotate(Vector3.one * rotationSpeed * Time.deltaTime);
	}
	
	protected void OnTriggerEnter(Collider col) {
		if(col.gameObject.CompareTag("Player")) {
			playerInventory.MagicCoconutPickup();
			Destroy(gameObject);
		}
	}
}
