using UnityEngine;

[RequireComponent(typeof(GUITexture))]
public class Fader : MonoBehaviour {
	
	public GUITexture loadGUI;
	
	public Fader() {
		
	}
	
	// Use this for initialization
	void Start () {
		// Set to fullscreen
		// The inset is centred on the texture's position and sized to the screen. For example,
		// 1920×1080 gives x -960 and y -540.
		guiTexture.pixelInset = new Rect(Screen.width*-0.5f, Screen.height*-0.5f, Screen.width, Screen.height);
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	// Events
	
	protected void LoadAnim() {
		Instantiate(loadGUI);
	}
	
	// Methods
	
	protected void DestroySelf() {
		Destroy(gameObject);
	}
}
