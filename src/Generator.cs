/*
 * Charges a generator from the player's carried cells when the player walks into its trigger, then
 * shows a hint for the resulting charge level.
 */
using UnityEngine;
using TordeTra.Common;

public class Generator : PlayerInteractionBehaviour {
	private ChargeMeter chargeMeter;
	private string hintGeneratorEmpty, hintGeneratorMidCharge, hintGeneratorFull;

	protected override void Awake() {
		chargeMeter = GetComponentInChildren<ChargeMeter>();
		base.Awake();
	}

	private void Start() {
		hintGeneratorEmpty = Localizer.GetResource("Hint_GeneratorEmpty");
		hintGeneratorMidCharge = Localizer.GetResource("Hint_GeneratorMidCharge");
		hintGeneratorFull = Localizer.GetResource("Hint_GeneratorFull");
	}
	
	private void Update() {
		
	}
	
	protected void OnTriggerEnter(Collider col) {
		if(col.gameObject.CompareTag("Player")) {

			chargeMeter.Charge += playerInventory.UseCells();

			// Example: a meter at 0 touched while carrying no cells stays at 0 and shows the empty
			// hint. Any charge short of full shows the mid-charge hint.
			if (chargeMeter.Charge <= 0) {
				HintManager.ShowHint(hintGeneratorEmpty);
			} else if (!chargeMeter.IsFull()) {
				HintManager.ShowHint(hintGeneratorMidCharge);			
			} else {
				HintManager.ShowHint(hintGeneratorFull);
			}
		}
	}
}
