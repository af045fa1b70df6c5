using UnityEngine;

public class AnimationHelper : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// Plays the attached AudioSource if there is one and does nothing otherwise.
	/// </summary>
	void PlayAudio() {
		if (audio != null) {
			audio.Play();
}
	}
}
