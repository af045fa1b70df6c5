/*
 * Returns to the Menu scene when ReloadGame is invoked.
 */
using UnityEngine;

public class Reloader : MonoBehaviour {
	private void Start() {
		
	}
	
	private void Update() {
		
	}
	
	protected void ReloadGame() {
		Application.LoadLevel("Menu");
	}
}
