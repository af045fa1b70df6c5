/*
 * Grows or shrinks two child GUI textures as letterbox bars over transitionTime seconds. ShowBars
 * or HideBars resets the shared timer and sets the direction, and Update then eases both heights
 * with SmoothStep until the timer runs out.
 */
using UnityEngine;

public class BlackBars : MonoBehaviour {
	
	private GUITexture bottomBar;
	private GUITexture topBar;
	
	private Rect bottomRect;
	private Rect topRect;
	
	private float timer;
	private bool showBars;
	
	private float bottomBarMaxHeight;
	private float topBarMaxHeight;
	
	public float barSizeRatio = 0.1f;
	public float transitionTime = 2;
	
	void Awake() {
		Initialize();
	}
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		
		if (timer < transitionTime) {
			timer += Time.deltaTime;
			float r = timer/transitionTime;
			// When hiding, the ratio runs backwards, so the heights go from full size down to
			// zero.
			if (!showBars) r = 1 - r;
			
			bottomRect.height = Mathf.SmoothStep(0, bottomBarMaxHeight, r);
			topRect.height = Mathf.SmoothStep(0, topBarMaxHeight, r);
			
			bottomBar.pixelInset = bottomRect;
			topBar.pixelInset = topRect;
		}
	}
	
	private void Initialize() {
		bottomBar = transform.FindChild("BottomBar").guiTexture;
		topBar = transform.FindChild("TopBar").guiTexture;

		bottomRect = topRect = new Rect(0,0, Screen.width+2, 0);
		
		bottomBar.pixelInset = bottomRect;
		topBar.pixelInset = topRect;
		
		// With the timer already at transitionTime, Update stays idle until ShowBars or HideBars
		// is called.
		timer = transitionTime;
		
		bottomBarMaxHeight = Screen.height * barSizeRatio;
		// The top bar uses the negated height, so it grows in the opposite direction to the bottom
		// bar.
		topBarMaxHeight = -bottomBarMaxHeight;
	}


	public void ShowBars() {
		timer = 0;
		showBars = true;
	}
	
	public void HideBars() {
		timer = 0;
		showBars = false;
	}
}
