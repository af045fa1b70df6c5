/*
 * Shows the no-swimming hint when the object GameManager holds as the player enters the trigger.
 * It compares object identity, not the tag.
 */
using UnityEngine;
using TordeTra.Common;

public class NoSwimmingSign : MonoBehaviour {
	
	private string hintNoSwimming;

	private void Start() {
		hintNoSwimming = Localizer.GetResource("Hint_NoSwimming");
	}
	
	private void Update() {
		
	}
	
	protected void OnTriggerEnter(Collider col) {
		if (col.gameObject == GameManager.Player) {
			HintManager.ShowHint(hintNoSwimming);
		}
	}
}
