using UnityEngine;

[RequireComponent(typeof(Animation))]
[RequireComponent(typeof(AudioSource))]
public class DoorManager : MonoBehaviour {
	private bool isUnlocked;
	
	public void Unlock() {
		isUnlocked = true;
	}
	
	/// <summary>
	/// Only the player opens the door, and only once it is unlocked; locked, it stays shut.
	/// </summary>
	protected void OnTriggerEnter(Collider col) {
		if (isUnlocked && col.gameObject.CompareTag("Player")) {
			animation.Play("DoorOpen");
			audio.Play();
		}
	}
	
	protected void OnTriggerExit(Collider col) {
		if (isUnlocked && col.gameObject.CompareTag("Player")) {
			animation.Play("DoorClose");
		}
	}
}
