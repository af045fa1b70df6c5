using UnityEngine;

[RequireComponent(typeof(CharacterMotor))]
public class CharacterRun : MonoBehaviour {
	
	private CharacterMotor motor;
	
	private float oFwSpeed;
	private float oBwSpeed;
	private float oSwSpeed;
	
	private float nFwSpeed;
	private float nBwSpeed;
	private float nSwSpeed;
	
	private bool runMode;
	public bool canRun = true;
	
	public string runAxe = "Fire1";
	public float speedMultiplier = 2f;
	
	void Awake() {
	}

	// Use this for initialization
	void Start () {
		// CharacterMotor On
		motor = GetComponent<CharacterMotor>();
		
		// We save the original maximun speed values
		oFwSpeed = motor.movement.maxForwardSpeed;
		// The walking speeds are captured once here. EnsureWalkMode writes these values back,
		// overwriting any later change to the motor's speeds.
		oBwSpeed = motor.movement.maxBackwardsSpeed;
		oSwSpeed = motor.movement.maxSidewaysSpeed;
		
		// We multiple the original ones
		nFwSpeed = oFwSpeed * speedMultiplier;
		nBwSpeed = oBwSpeed * speedMultiplier;
		nSwSpeed = oSwSpeed * speedMultiplier;
	}
	
	// Update is called once per frame
	void Update () {
		// The mode switch runs in the same loop the motor moves in, either Update or FixedUpdate,
		// never both.
		if (!motor.useFixedUpdate)
			UpdateFunction();
	}
	
	void FixedUpdate() {
		if (motor.useFixedUpdate)
			UpdateFunction();
	}
	
	void UpdateFunction() {
		// If the Run button is pressed, the character will run
		if (IsRunning()) {
			EnsureRunMode();
		}
		else {
			EnsureWalkMode();
		}
	}
	
	private bool IsRunning() {
		// Running needs the ground, so jumping or releasing the button returns to walking speeds
		// on the next tick.
		return canRun && motor.grounded && Input.GetButton(runAxe);
	}
	
	private void EnsureRunMode() {
		// The flag limits the speed writes to actual changes of mode rather than every tick.
		if (!runMode) {
			motor.movement.maxForwardSpeed = nFwSpeed;
			motor.movement.maxBackwardsSpeed = nBwSpeed;
			motor.movement.maxSidewaysSpeed = nSwSpeed;
			runMode = true;
		}
	}
	
	private void EnsureWalkMode() {
		if (runMode) {
			motor.movement.maxForwardSpeed = oFwSpeed;
			motor.movement.maxBackwardsSpeed = oBwSpeed;
			motor.movement.maxSidewaysSpeed = oSwSpeed;
			runMode = false;
		}
	}
}
