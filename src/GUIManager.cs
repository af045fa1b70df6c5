/*
 * Hides a configured set of GUI elements during cutscenes and later returns each one to the
 * enabled state it had before hiding. Disabling takes a snapshot of the states. A second disable
 * before a restore is ignored, so the snapshot is not overwritten with all-false values.
 */
using UnityEngine;

public class GUIManager : Singleton<GUIManager> {
	public GUIElement[] guiElements;
	
	private bool areGuiElementsDisabled;
	private bool[] guiElementsStates;
	
	private void Start() {
		
	}
	
	private void Update() {
		
	}
	
	public static void DisableGUIElements() {
		Instance.DisableElements();
	}
	
	public static void RestoreGUIElements() {
		Instance.RestoreElements();
	}
	
	public void DisableElements() {
		if (guiElements != null && guiElements.Length > 0 && !areGuiElementsDisabled) {
			//store previous states
			guiElementsStates = new bool[guiElements.Length];
			
			for (int i=0; i<guiElements.Length; i++) {
				guiElementsStates[i] = guiElements[i].enabled;
				guiElements[i].enabled = false;
			}
			
			areGuiElementsDisabled = true;
		}
	}
	
	public void RestoreElements() {
		if (guiElements != null && guiElements.Length > 0 && areGuiElementsDisabled) {
			for (int i=0; i<guiElements.Length; i++) {
				guiElements[i].enabled = guiElementsStates[i];
			}
		}
		
		areGuiElementsDisabled = false;
	}
}
