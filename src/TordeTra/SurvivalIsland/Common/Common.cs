using UnityEngine;

namespace TordeTra.SurvivalIsland.Common {
	public class Common {
	
		// Constructor
		public Common() {
			
		}
	}

	public static class Extensions {
		public static DayPhase NextPhase (this DayPhase phase) {
			// Steps to the next of four phases and wraps the last back to the first, so 3 becomes
			// 0.
			return (DayPhase)(((int)phase + 1) % 4);
		}
	}
}
