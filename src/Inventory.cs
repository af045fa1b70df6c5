/*
 * Tracks the player's pickups (cells, matchbox, coconut), plays their collect sounds and toggles
 * the matching HUD icons. The collectible objects call the pickup methods. UseCells and UseMatches
 * hand items over to other objects, and pressing Use while holding the coconut starts the first
 * part of the special ending.
 */
using UnityEngine;
using TordeTra.Common;

public class Inventory : MonoBehaviour {
	public static bool hasMatchbox = false, hasCoconut;
	public static int charge;

	private string hintMagicCoconut;

	public AudioClip defaultCollectSound;
	public AudioClip cellCollectSound;
	public AudioClip coconutCollectSound;

	public Texture2D[] hudCharge;
	
	public GUITexture chargeHudGUI, matchboxGUI, coconutGUI;

	private void Awake() {
	
	}
	
	/// <summary>
	/// These fields are static, so they outlive a scene reload and must be reset here.
	/// </summary>
	private void Start() {
		charge = 0;
		hasMatchbox = false;
		hasCoconut = false;
		
		hintMagicCoconut = Localizer.GetResource("Hint_MagicCoconut");
	}
	
	private void Update() {
		UseItems();	
	}
	
	private void UseItems() {
		if (Input.GetButtonDown("Use")) {
			if (hasCoconut) {
				UseCoconut();
			}
		}
	}
	
	public void CellPickup() {
		charge++;
		AudioSource.PlayClipAtPoint(cellCollectSound, transform.position);
		
		chargeHudGUI.enabled = true;
		// A count of N shows hudCharge[N-1], so the first cell shows index 0 and the third shows
		// index 2.
		chargeHudGUI.texture = hudCharge[charge-1];
	}

	public int UseCells() {
		int batteryCharge = 0;

		// All cells are handed over at once. With none, 0 is returned and the HUD is left alone.
		if (charge > 0) {
			batteryCharge = charge;
			charge = 0;
			chargeHudGUI.enabled = false;
		}

		return batteryCharge;
	}
	
	public void MatchPickup() {
		AudioSource.PlayClipAtPoint(defaultCollectSound, transform.position);
		
		matchboxGUI.enabled = true;
		hasMatchbox = true;
	}

	public bool UseMatches() {
		if (hasMatchbox) {
			matchboxGUI.enabled = false;
			hasMatchbox = false;
			
			return true;
		}

		return false;
	}
	
	public void MagicCoconutPickup() {
		AudioSource.PlayClipAtPoint(coconutCollectSound, transform.position);
		
		coconutGUI.enabled = true;
		
		HintManager.ShowHint(hintMagicCoconut, 12.0f);
		
		hasCoconut = true;
	}

	private void UseCoconut() {
		coconutGUI.enabled = false;
		hasCoconut = false;

		EndingManager.PlaySpecialEndingPart1();
	}
}
