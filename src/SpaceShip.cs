/*
 * Drives the ship's cockpit. Any collider entering its trigger queues the open-cockpit clip, and
 * leaving queues the close clip, so the clips play in order instead of cutting each other off.
 * Helper methods play sounds and switch on the camera, audio listener and GUI layer of the first
 * camera found in its children.
 */
using UnityEngine;

public class SpaceShip : MonoBehaviour {
	public AudioClip openCockpitSound;

	private AnimationClip openCockpit, closeCockpit;

	private void Start() {
		openCockpit = animation.GetClip("AWingOpenCockpit");
		closeCockpit = animation.GetClip("AWingCloseCockpit");
	}

	private void Update() {
		
	}

	protected void OnTriggerEnter(Collider col) {
		animation.PlayQueued(openCockpit.name);
	}

	protected void OnTriggerExit(Collider col) {
		animation.PlayQueued(closeCockpit.name);
	}

	private void PlayOpenCockpitSound() {
		audio.PlayOneShot(openCockpitSound);
	}

	private void PlaySound() {
		audio.Play();
	}

	private void EnableCockpitCameraComponents() {
		GameObject cockpitCam = GetComponentInChildren<Camera>().gameObject;
		cockpitCam.camera.enabled = true;
		cockpitCam.GetComponent<AudioListener>().enabled = true;
		cockpitCam.GetComponent<GUILayer>().enabled = true;
	}
}
