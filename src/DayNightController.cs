/*
 * Cycles the scene through four phases, each with its own skybox, ambient color, light intensity,
 * flare and water emission. A phase holds until transitionTimer is set to zero, either by
 * WaitForDayPhase after the phase's duration or, under manualControl, by StartTransition. Update
 * then blends toward the next phase over transitionDuration seconds. When the blend completes,
 * StartNextPhase advances currentPhase, Reset snaps every value to the new phase and, in automatic
 * mode, a new wait begins. A timer at or above transitionDuration means no blend is running.
 */
using UnityEngine;
using System.Collections;
using TordeTra.SurvivalIsland.Common;

public class DayNightController : Singleton<DayNightController> {
	
	public Material dawnSkybox;
	public Material daySkybox;
	public Material duskSkybox;
	public Material nightSkybox;
	
	public bool manualControl;
	
	public Flare dayFlare;

	public DayPhase startingPhase = DayPhase.Day;
	
	private DayPhase currentPhase;
	private float transitionTimer;
	
	// Duration in seconds of phases if controlled automatically
	public float dawnDuration = 10f;
	public float dayDuration = 100f;
	public float duskDuration = 10f;
	public float nightDuration = 100f;
	
	// Length of transition in seconds
	public float transitionDuration = 10f;
	
	public Light currentLight;
	
	public float dawnLightIntensity = 0.2f;
	public float dayLightIntensity = 0.4f;
	public float duskLightIntensity = 0.12f;
	public float nightLightIntensity = 0.04f;
	
	public Color dawnLightColor = new Color(255f/255f, 228f/255f, 154f/255f, 1f);
	public Color dayLightColor = new Color(133f/255f, 119f/255f, 81f/255f, 1f);
	public Color duskLightColor = new Color(247f/255f, 224f/255f, 120f/255f, 1f);
	public Color nightLightColor = new Color(80f/255f, 80f/255f, 80f/255f, 1f);
	
	public Material waterMaterial;
	
	public float dawnWaterEmission = 0.6f;
	public float dayWaterEmission = 1f;
	public float duskWaterEmission = 0.3f;
	public float nightWaterEmission;
	

	// Interfaces
	
		
	public static DayPhase CurrentPhase {
		// Reads through the singleton, so the scene needs a DayNightController.
		get { return Instance.currentPhase; }
	}
	
	private float TransitionCompletion {
		// Fraction of the blend done. A timer of 5 with a duration of 10 gives 0.5, and values of
		// 1 or more mean idle.
		get { return transitionTimer/transitionDuration; }
	}

	void OnApplicationQuit () {
	  	// In the editor only, when play stops, restores startingPhase and reapplies its skybox,
	  	// light and water values.
	  	if (Application.isEditor) {
			currentPhase = startingPhase;
			Reset();
		}
	}
		

	// Event handlers

	void Awake() {
		Initialize();
	}
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if (TransitionCompletion < 1f) {
			transitionTimer += Time.deltaTime;
			
			UpdateSkybox();
			UpdateLight();
			UpdateWater();

			// The blend has reached the next phase's values, so switching phases here continues
			// them without a jump.
			if (TransitionCompletion >= 1f) {
				StartNextPhase();
			}
		}
	}
	
	// Methods
	
	private void Initialize () {
		currentPhase = startingPhase;
		// Starting the timer at full duration leaves the blend idle until a wait ends or
		// StartTransition is called.
		transitionTimer = transitionDuration;
		Reset();		

		if (!manualControl) {
			StartCoroutine(WaitForDayPhase());
		}
	}
	
	private void Reset() {
		// Kept so its _Blend can also be zeroed after the skybox is swapped.
		Material previousSkybox = RenderSettings.skybox;
			
		switch (currentPhase) {
		case DayPhase.Dawn:
			RenderSettings.skybox = dawnSkybox;
			RenderSettings.ambientLight = dawnLightColor;
			currentLight.intensity = dawnLightIntensity;
			currentLight.flare = null;
			waterMaterial.SetFloat("_Emission", dawnWaterEmission);
			break;
		case DayPhase.Day:
			RenderSettings.skybox = daySkybox;
			RenderSettings.ambientLight = dayLightColor;
			currentLight.intensity = dayLightIntensity;
			currentLight.flare = dayFlare;
			waterMaterial.SetFloat("_Emission", dayWaterEmission);
			break;
		case DayPhase.Dusk:
			RenderSettings.skybox = duskSkybox;
			RenderSettings.ambientLight = duskLightColor;
			currentLight.intensity = duskLightIntensity;
			currentLight.flare = null;
			waterMaterial.SetFloat("_Emission", duskWaterEmission);
			break;
		case DayPhase.Night:
			RenderSettings.skybox = nightSkybox;
			RenderSettings.ambientLight = nightLightColor;
			currentLight.intensity = nightLightIntensity;
			currentLight.flare = null;
			waterMaterial.SetFloat("_Emission", nightWaterEmission);
			break;
		}
		
		// Zeroing both materials makes the new phase start unblended and leaves the old one reset
		// for its next use.
		previousSkybox.SetFloat("_Blend", 0);
		RenderSettings.skybox.SetFloat("_Blend", 0);
	}

	
	private IEnumerator WaitForDayPhase() {
		float waitTime = 0;
		
		switch (currentPhase) {
		case DayPhase.Dawn:
			waitTime = dawnDuration;
			break;
		case DayPhase.Day:
			waitTime = dayDuration;
			break;
		case DayPhase.Dusk:
			waitTime = duskDuration;
			break;
		case DayPhase.Night:
			waitTime = nightDuration;
			break;
		}
		
		// With the defaults, Day holds for 100 seconds and then blends for 10.
		yield return new WaitForSeconds(waitTime);
		
		transitionTimer = 0;
	}
	
	private void UpdateSkybox() {
		// Clamp01 keeps the final frame, where the timer can overshoot the duration, at a blend of
		// exactly 1.
		RenderSettings.skybox.SetFloat("_Blend", Mathf.Clamp01(TransitionCompletion));
	}
	
	private void UpdateWater() {
		// Each phase interpolates from its own value toward the next phase's value, with Night
		// going back to Dawn as NextPhase does.
		switch (currentPhase) {
		case DayPhase.Dawn:
			waterMaterial.SetFloat("_Emission", Mathf.Lerp(dawnWaterEmission, dayWaterEmission, TransitionCompletion));
			break;
		case DayPhase.Day:
			waterMaterial.SetFloat("_Emission", Mathf.Lerp(dayWaterEmission, duskWaterEmission, TransitionCompletion));
			break;
		case DayPhase.Dusk:
			waterMaterial.SetFloat("_Emission", Mathf.Lerp(duskWaterEmission, nightWaterEmission, TransitionCompletion));
			break;
		case DayPhase.Night:
			waterMaterial.SetFloat("_Emission", Mathf.Lerp(nightWaterEmission, dawnWaterEmission, TransitionCompletion));
			break;
		}
		
	}
	
	private void UpdateLight() {
		switch (currentPhase) {
		case DayPhase.Dawn:
			currentLight.intensity = Mathf.Lerp(dawnLightIntensity, dayLightIntensity, TransitionCompletion);
			RenderSettings.ambientLight = Color.Lerp(dawnLightColor, dayLightColor, TransitionCompletion);
			break;
		case DayPhase.Day:
			currentLight.intensity = Mathf.Lerp(dayLightIntensity, duskLightIntensity, TransitionCompletion);
			RenderSettings.ambientLight = Color.Lerp(dayLightColor, duskLightColor, TransitionCompletion);
			break;
		case DayPhase.Dusk:
			currentLight.intensity = Mathf.Lerp(duskLightIntensity, nightLightIntensity, TransitionCompletion);
			RenderSettings.ambientLight = Color.Lerp(duskLightColor, nightLightColor, TransitionCompletion);
			break;
		case DayPhase.Night:
            currentLight.intensity = Mathf.Lerp(nightLightIntensity, dawnLightIntensity, TransitionCompletion);
            RenderSettings.ambientLight = Color.Lerp(nightLightColor, dawnLightColor, TransitionCompletion);
			break;
		}
	}
	
	private void StartNextPhase () {
		// Wraps from Night back to Dawn.
		currentPhase = currentPhase.NextPhase();
		Reset();
		
		if (!manualControl) {
			this.StartCoroutine(WaitForDayPhase());
		}
	}
	
	public static void StartTransition () {
		// Ignored in automatic mode or while a blend is running, so a call mid-blend does not
		// restart it.
		if (Instance.manualControl && Instance.transitionTimer >= Instance.transitionDuration) {
			Instance.transitionTimer = 0;
		}
	}
}
