/*
 * Spins a cell collectible. On player contact it sends CellPickup, which reaches every script on
 * the player object, such as Inventory, and then destroys itself.
 */
using UnityEngine;

public class PowerCell : MonoBehaviour {
	public float rotationSpeed = 100.0f;
	
	private void Start() {
		
	}
	
	private void Update() {
		gameObject.transform.Rotate(new Vector3(rotationSpeed * Time.deltaTime, rotationSpeed * Time.deltaTime, rotationSpeed * Time.deltaTime));
	}
	
	protected void OnTriggerEnter(Collider col) {
		if(col.gameObject.CompareTag("Player")) {
			col.gameObject.SendMessage("CellPickup");
			Destroy(gameObject);
		}
	}
}
