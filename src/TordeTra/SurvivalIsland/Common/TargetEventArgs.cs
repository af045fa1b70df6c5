/*
 * Carries a target's new Up or Down status with its event.
 */
using System;

namespace TordeTra.SurvivalIsland.Common {
	public class TargetEventArgs : EventArgs {
		public TargetEventArgs(TargetStatus status) {
			Status = status;
		}

		public TargetStatus Status { get; set; }
	}
}
