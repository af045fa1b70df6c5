/*
 * Base class for pickups. Awake caches the player and its Inventory, so subclasses that override
 * Awake must call base.Awake.
 */
using UnityEngine;

public class PlayerInteractionBehaviour : MonoBehaviour {
	protected GameObject currentPlayer;
	protected Inventory playerInventory;
	
	protected virtual void Awake() {
		currentPlayer = GameManager.Player;
		playerInventory = currentPlayer.GetComponent<Inventory>();
	}
}
