/*
 * Runs the regular ending as one timed coroutine. After a delay it hides the HUD, shows letterbox
 * bars, swaps from the player to an ending camera and spawns a ship that sails in. It then shows
 * the message and subtext, fades, shows the title and hint, fades again and spawns the loading
 * screen. Initialize must run first so the localized strings are set. Each step waits on a
 * serialized duration or an animation clip length, so changing one duration shifts every later
 * step.
 */
using UnityEngine;
using System.Collections;
using TordeTra.Common;

[System.Serializable]
public class RegularEnding {
	//resources
	private string endingTitle;
	private string endingMessage;
	private string endingSubtext;
	private string endingHint;

	//references
	private Animation shipModelAnimation;
	private AnimationClip cruiseIn, cruiseOut;
	private BlackBars bars;
	
	//prefabs and such
	public Camera endingCamera;
	public Transform spectactePoint2;
	
	public GameObject shipPrefab;
	public Transform shipSpawnPoint;
	public GameObject fakeWater;
	
	public GUIText winTitle, winText, winSubtext;
	public GUITexture loadingGUI;
	public GameObject fader;
	public BlackBars blackBarsPrefab;

	//durations
	public float delayBeforeEndingStart = 15f;
	public float endingMessageDuration = 10f;
	public float endingSubtextDelay = 4f;
	public float endingSubtextDuration = 8f;
	public float endingHintDelay = 4f;
	public float endingHintDuration = 10f;
	public float fadeTime = 2.0f; 
	
	
	public void Initialize() {
		endingTitle = Localizer.GetResource("RegularEnding_Title");
		endingMessage = Localizer.GetResource("RegularEnding_Message");
		endingSubtext = Localizer.GetResource("RegularEnding_SubText");
		endingHint = Localizer.GetResource("RegularEnding_Hint");
	}

	public IEnumerator PlayEndingSequence() {
		yield return new WaitForSeconds(delayBeforeEndingStart);
		
		GUIManager.DisableGUIElements();
		
		bars = GameObject.Instantiate(blackBarsPrefab) as BlackBars;
		bars.ShowBars();
		
		// Cameras are cut only once the bars have finished their transition.
		yield return new WaitForSeconds(bars.transitionTime);
		
		ChangeCamera(endingCamera);
		
		fakeWater.active=true;
		
		GameObject ship = GameObject.Instantiate(shipPrefab, shipSpawnPoint.position, shipSpawnPoint.rotation) as GameObject;
		ship.name = "__Ship"; 

		// The ship prefab needs a child Animation with CruiseIn and CruiseOut clips. Waiting
		// cruiseIn.length holds back the message until the ship has arrived.
		shipModelAnimation = ship.GetComponentInChildren<Animation>();
		cruiseIn = shipModelAnimation.GetClip("CruiseIn");
		cruiseOut = shipModelAnimation.GetClip("CruiseOut");
		KeepLookingAt(endingCamera.gameObject, shipModelAnimation.transform);		
		shipModelAnimation.Play(cruiseIn.name);

		yield return new WaitForSeconds(cruiseIn.length);
		
		winText.enabled = true;
		winText.text = endingMessage;
		
		yield return new WaitForSeconds(endingMessageDuration);
		
		winText.enabled = false;

		shipModelAnimation.Play(cruiseOut.name);
		// The camera jumps to the second viewpoint while the ship sails out, and the look-at
		// component added earlier keeps it aimed at the ship.
		endingCamera.transform.position = spectactePoint2.position;
		endingCamera.transform.rotation = spectactePoint2.rotation;

		// With the defaults, the subtext appears 4 s after the message hides and stays 8 s. The
		// title follows 4 s after the first fader is spawned.
		yield return new WaitForSeconds(endingSubtextDelay);

		winSubtext.enabled = true;
		winSubtext.text = endingSubtext;
		
		yield return new WaitForSeconds(endingSubtextDuration);
		winSubtext.enabled = false;
		GameObject.Instantiate(fader);
		
		yield return new WaitForSeconds(endingHintDelay);
        
		winTitle.enabled = true;
		winText.enabled = true;
		winTitle.text = endingTitle;
		winText.text = endingHint;
      
		yield return new WaitForSeconds(endingHintDuration);

		GameObject fader2 = GameObject.Instantiate(fader) as GameObject;
		// The second fader is moved to z -1, which changes its draw order among the GUI layers.
		fader2.transform.position = new Vector3(fader2.transform.position.x, fader2.transform.position.y, -1f);

		yield return new WaitForSeconds(fadeTime);
		
		bars.HideBars();
		
		winTitle.enabled = false;
		winText.enabled = false;
		GameObject.Instantiate(loadingGUI);
	}

	private void ChangeCamera(Camera newCamera) {
		// Finds the player by tag rather than through GameManager, then deactivates it along with
		// all its children.
		GameObject player = GameObject.FindGameObjectWithTag("Player");
		if (player != null) {
			player.SetActiveRecursively(false);
		}
		
		newCamera.gameObject.SetActiveRecursively(true);
		newCamera.enabled = true;
	}
	
	private void KeepLookingAt(GameObject obj, Transform target) {
		// Adds a new SmoothLookAt on each call rather than reusing an existing one.
		SmoothLookAt smoothLookAt = obj.AddComponent<SmoothLookAt>();
		smoothLookAt.target = target;
		smoothLookAt.smooth = true;
		smoothLookAt.damping = 6f;
	}

	private void StopLooking(GameObject obj) {
		SmoothLookAt smoothLookAt = obj.GetComponent<SmoothLookAt>();
		if (smoothLookAt != null) {
			smoothLookAt.enabled = false;
		}
	}
}
