// Stands in for the Standard Assets' CharacterMotor: there is no physics, so it only holds the
// speeds that scripts read and write, and is grounded unless the Jump button is held.
using UnityEngine;

public class CharacterMotor : MonoBehaviour {
	public CharacterMotorMovement movement = new CharacterMotorMovement();
	public bool useFixedUpdate = true;

	public bool grounded {
		get { return !Input.GetButton("Jump"); }
	}
}

[System.Serializable]
public class CharacterMotorMovement {
	public float maxForwardSpeed = 10f;
	public float maxBackwardsSpeed = 10f;
	public float maxSidewaysSpeed = 10f;
}
