/*
 * A shy target: when anything enters its trigger while it is up, it goes down, plays TargetDown
 * and reports the change through TargetEvent. After resetTime seconds it comes back up with
 * TargetUp and a second event.
 */
using UnityEngine;
using System;
using System.Collections;
using TordeTra.SurvivalIsland.Common;

[RequireComponent(typeof(Animation))]
public class Target : MonoBehaviour {
	public float resetTime = 3f;
	
	private TargetStatus status = TargetStatus.Up;
	
	public event EventHandler<TargetEventArgs> TargetEvent;
	
	/// <summary>
	/// Anything thrown into the trigger knocks the target down while it is up.
	/// </summary>
	protected void OnTriggerEnter(Collider col) {
		// Hits while the target is down are ignored, so they cannot start a second reset timer.
		if (status == TargetStatus.Up) {
			StartCoroutine(KnockDown());
		}
	}
	
	private IEnumerator KnockDown() {
		ChangeStatus(TargetStatus.Down, "TargetDown");
		
		yield return new WaitForSeconds(resetTime);
		
		ChangeStatus(TargetStatus.Up, "TargetUp");
	}
	
	private void ChangeStatus(TargetStatus newStatus, string clip) {
		status = newStatus;
		animation.Play(clip);
		
		if (TargetEvent != null) {
			TargetEvent(this, new TargetEventArgs(newStatus));
		}
	}
}
