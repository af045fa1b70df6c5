/*
 * Counts fallen targets through their events. On the first frame that all of them are down, it
 * plays the win sound, moves the power cell and spawns the reward there. It then removes the cell
 * and starts a day-night transition.
 */
using UnityEngine;
using TordeTra.SurvivalIsland.Common;


[RequireComponent(typeof(AudioSource))]
public class CoconutShy : MonoBehaviour {
	public static bool hasWon = false;
	
	private Transform powerCell;

	public Target[] targets;

	public AudioClip winSound;

	private int targetsDown;

	public GameObject rewardPrefab;
	
	private void Awake() {
		// We register the related events
		foreach (Target target in targets) {
			// Subscribing in Awake catches target events raised from Start onward.
			target.TargetEvent += this.HandleTargetEvent;
		}
	}
	
	protected void HandleTargetEvent(object sender, TargetEventArgs e) {
		switch (e.Status) {
		case TargetStatus.Down:
			targetsDown++;
			break;
		case TargetStatus.Up:
			// Up events lower the count, so a target that rises again must fall again before the
			// win.
			targetsDown--; 
			break;
		}
	}
	
	// Use this for initialization
	void Start () {
		powerCell = transform.FindChild("powerCell");
		targetsDown = 0;
	}

	// Update is called once per frame
	void Update() {
		// hasWon is static, so once set it blocks the win for every CoconutShy instance.
		if (!hasWon && targetsDown == targets.Length) {
			audio.PlayOneShot(winSound);
		
			// The cell moves first, so the reward spawns one unit along its local negative x.
			powerCell.Translate(-1f, 0, 0);
		
			// Reward
			Instantiate(rewardPrefab, powerCell.position, powerCell.rotation);
			Destroy(powerCell.gameObject);
			
			hasWon = true;
			
			DayNightController.StartTransition();
		}
	}
}
