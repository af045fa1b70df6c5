/*
 * Lights the campfire when the player enters its trigger and has matches, or shows a localized
 * hint otherwise. Lighting starts the particles and sound, turns the light on at zero intensity
 * and starts the regular ending. Update then fades the light up over lightFadeInTime seconds. Once
 * _isLit is set, further trigger entries do nothing.
 */
using UnityEngine;
using TordeTra.Common;

[RequireComponent(typeof(Light))]
[RequireComponent(typeof(AudioSource))]
public class Campfire : PlayerInteractionBehaviour {
	
	public float lightFadeInTime = 2f;
	public float lightIntensity;
	
	public GameObject winObject;
	
	private Light fireLight;
	private ParticleSystem fireParticleSystem;
	private AudioSource fireAudio;
	
	private bool _isLit;
	private float lightFadeInTimer;
	
	private string hintCampfire;
	
	// Interfaces
	
	public bool IsLit { get { return _isLit; } }
	
	// Event handlers
	
	protected override void Awake() {
		// Get components
		fireLight = light;
		fireAudio = audio;
		fireParticleSystem = GetComponentInChildren<ParticleSystem>();
		base.Awake();
	}
	
	// Use this for initialization
	void Start() {
		// Initialize variables
		lightFadeInTimer = 0;
		// The hint text is looked up once here and reused on every visit made without matches.
		hintCampfire = Localizer.GetResource("Hint_Campfire");
	}
	
	// Update is called once per frame
	void Update () {
		// Update components
		UpdateLight();
	}
	
	void OnTriggerEnter(Collider col) {
	    if (!_isLit && col.gameObject.tag == "Player") {
			// The fire lights only if UseMatches returns true. On false the fire stays unlit, so
			// entering the trigger again retries.
			if (playerInventory.UseMatches()) {
				LightFire();
			}
			else {
				HintManager.ShowHint(hintCampfire);
			}
		}
	}
	
	// Metods
	
	private void LightFire() {
		// Play particle effect and sound
		fireParticleSystem.Play();
		fireAudio.Play();
		
		// Enable and initialize light
		fireLight.enabled = true;
		// Intensity starts at zero so UpdateLight can fade it in. For example, lightFadeInTime 2
		// and lightIntensity 1 give 0.5 after one second.
		fireLight.intensity = 0;
			
		// Update state
		_isLit = true;
		
		EndingManager.PlayRegularEnding();
	}
	
	private void UpdateLight() {
		// The fade stops once the timer passes lightFadeInTime, and Lerp clamps an overshooting
		// last frame to lightIntensity.
		if (_isLit && lightFadeInTimer < lightFadeInTime) {
			lightFadeInTimer += Time.deltaTime;
			fireLight.intensity = Mathf.Lerp(0, lightIntensity, lightFadeInTimer / lightFadeInTime);
		}
	}
}
