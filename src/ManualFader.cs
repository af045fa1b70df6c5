/*
 * Fades a full-screen GUI texture's alpha in or out over fadeTime seconds. Reset restores the
 * starting alpha for the current direction and restarts the timer, so one fader can be replayed or
 * reversed.
 */
using UnityEngine;
using TordeTra.SurvivalIsland.Common;

[RequireComponent(typeof(GUITexture))]
public class ManualFader : MonoBehaviour {
	public FaderDirection faderDirection;
	public float fadeTime;
	
	private float timer;
	
	private void Start() {
		guiTexture.pixelInset = new Rect(Screen.width * -0.5f, Screen.height * -0.5f, Screen.width + 2, Screen.height);

		Reset();
	}

	private void Update() {
		// Example: fadeTime 2 and timer 0.5 give a completion of 0.25, so alpha is 0.25 when
		// fading in or 0.75 when fading out. With fadeTime 0 this block never runs, and alpha
		// keeps its Reset value.
		if (timer < fadeTime) {
			timer += Time.deltaTime;
			
			Color newTextureColor = guiTexture.color;
			// fadeCompletion can pass 1 on the last frame; Lerp clamps it, so alpha ends at exactly 0
			// or 1.
			float fadeCompletion = timer / fadeTime;
				
			switch (faderDirection) {
			case FaderDirection.In :
				newTextureColor.a = Mathf.Lerp(0f, 1f, fadeCompletion);
				break;
			case FaderDirection.Out :
				newTextureColor.a = Mathf.Lerp(0f, 1f, 1f - fadeCompletion);
				break;
			}
			
			guiTexture.color = newTextureColor;
		}
	}

	public void Reset(FaderDirection dir) {
		faderDirection = dir;
		Reset();
	}
	
	public void Reset() {
		timer = 0f;

		Color newTextureColor = guiTexture.color;

		switch (faderDirection) {
		case FaderDirection.In :
			newTextureColor.a = 0f;
			break;
		case FaderDirection.Out :
			newTextureColor.a = 1f;
			break;
		}
		
		guiTexture.color = newTextureColor;
	}
}
