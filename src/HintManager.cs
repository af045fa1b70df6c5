/*
 * Shows one on-screen text hint for a set time. ShowHint stores the text and duration and starts a
 * coroutine, and the Help button reruns it with the stored text and duration. hintsCount tracks
 * the running coroutines, so only the last one to finish hides the text.
 */
using UnityEngine;
using System.Collections;

public class HintManager : Singleton<HintManager> {
	private int hintsCount;

	public float defaultHintDuration = 5f;
	
	private GUIText hint;
	private float timer;
	private float hintDuration;
	
	// Use this for initialization
	void Start() {
		hintsCount = 0;
		hint = guiText;
		hint.enabled = false;
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetButtonUp("Help")) {
			ShowLasHint();
		}
	}
	
	// Methods
	
	public static void ShowHint(string message) {
		ShowHint(message, Instance.defaultHintDuration);
	}
	
	public static void ShowHint(string message, float duration) {
		Instance.hint.text = message;
		Instance.hintDuration = duration;
		Instance.StartCoroutine(Instance.ShowHint());
	}
	
	public static void ShowLasHint() {
		Instance.StartCoroutine(Instance.ShowHint());
	}
	
	private IEnumerator ShowHint() {
		hint.enabled = true;
		// For example, two 5-second hints started 2 seconds apart raise the count to 2. The first
		// one ending leaves the text visible, and the second one hides it.
		hintsCount++;
	
		yield return new WaitForSeconds(hintDuration);
	
		hintsCount--;

		if (hintsCount == 0) {
			hint.enabled = false;		
		}
	}
}
