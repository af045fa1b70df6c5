/*
 * Runs the special ending as two coroutines. Part 1 starts when the coconut is used: it plays a
 * letterboxed cutscene of a spaceship arriving, then hands control back to the player with a
 * landing hint. Part 2 starts from the cockpit trigger: it flies the ship out from the cockpit
 * camera, fades, shows the title and message, and spawns the loading screen. Part 2 relies on the
 * ship and bars that part 1 stores.
 */
using UnityEngine;
using System.Collections;
using TordeTra.Common;

[System.Serializable]
public class SpecialEnding {
	
	// resources
	private string shipLandingHint;
	private string endingTitle;
	private string endingMessage;
	
	// references and stuff
	private GameObject spaceShip;
	private Animation modelAnimation;	
	private GameObject cockpitCamera;
	private BlackBars bars;

	//prefabs n stuff
	public GameObject spaceShipPrefab;
	public GameObject camera1, camera2;
	public float preEndingTime;
	
	public GUIText winTitle, winText;
	public GUITexture loadingGUI;
	public GameObject fader;
	public BlackBars blackBarsPrefab;

	//durations
	public float camera1Duration = 3f;
	public float camera2Duration = 9f;
	public float part2FadeDelay = 9.5f;
	public float endingMessageDuration = 10f;
	public float fadeTime = 2.0f; 
	
	public void Initialize() {		
		shipLandingHint = Localizer.GetResource("Hint_ShipLanding");
		endingTitle = Localizer.GetResource("SpecialEnding_Title");
		endingMessage = Localizer.GetResource("SpecialEnding_Message");
	}

	public IEnumerator PlayEndingPart1() {
		yield return new WaitForSeconds(preEndingTime);
		GUIManager.DisableGUIElements();
		
		bars = GameObject.Instantiate(blackBarsPrefab) as BlackBars;
		bars.ShowBars();
		
		yield return new WaitForSeconds(bars.transitionTime);
		
		spaceShip = GameObject.Instantiate(spaceShipPrefab) as GameObject;
		spaceShip.name = "__AWing";
		
		// GameManager's first camera holder is the player, so this switch also deactivates the
		// player until the camera is set back to it below.
		GameManager.CurrentCamera = camera1;
		
		yield return new WaitForSeconds(camera1Duration);
		
		GameManager.CurrentCamera = camera2;
		// This only retargets a SmoothLookAt that camera2 already has, so without one the camera
		// is not aimed.
		SetCameraTarget(camera2, spaceShip.transform);
		
		yield return new WaitForSeconds(camera2Duration);
		
		bars.HideBars();
		
		yield return new WaitForSeconds(bars.transitionTime);
		
		// Reactivates the player object with its children and deactivates camera2.
		GameManager.CurrentCamera = GameManager.Player;
		GUIManager.RestoreGUIElements();
		HintManager.ShowHint(shipLandingHint, 8f);
	}

	public IEnumerator PlayEndingPart2() {
		GUIManager.DisableGUIElements();
		
		cockpitCamera = spaceShip.GetComponentInChildren<Camera>().gameObject;
		GameManager.CurrentCamera = cockpitCamera;
		
		// Reuses the bars from part 1, which were hidden at its end.
		bars.ShowBars();
		
		spaceShip.animation.Play("AWingFlyOut");
		
		// part2FadeDelay sets how long the fly-out is shown before the first fade.
		yield return new WaitForSeconds(part2FadeDelay);
		GameObject.Instantiate(fader);
		
		yield return new WaitForSeconds(fadeTime);
		
		bars.HideBars();
		
		winTitle.enabled = true;
		winText.enabled = true;
		winTitle.text = endingTitle;
		winText.text = endingMessage;
		
		yield return new WaitForSeconds(endingMessageDuration);
		GameObject fader2 = GameObject.Instantiate(fader) as GameObject;
		fader2.transform.position = new Vector3(fader2.transform.position.x, fader2.transform.position.y, -1f);
			
		yield return new WaitForSeconds(fadeTime);
		
		winTitle.enabled = false;
		winText.enabled = false;
		GameObject.Instantiate(loadingGUI);
	}

	private void SetCameraTarget(GameObject camera, Transform target) {
		SmoothLookAt smoothLookAt = camera.GetComponent<SmoothLookAt>();
		if (smoothLookAt != null) {
			smoothLookAt.target = target;
		}
	}
}
