/*
 * Enums shared across the game scripts, plus NextPhase, which steps a DayPhase to the following
 * one.
 */
using UnityEngine;

namespace TordeTra.SurvivalIsland.Common {
	public class Common {
	
		// Constructor
		public Common() {
			
		}
	}

	public enum DayPhase { Dawn, Day, Dusk, Night }

	public enum TargetStatus { Up, Down }

	public enum MenuPage { Main, Instructions, Language, Credits }

	public enum FaderDirection { In, Out }

	public static class Extensions {
		public static DayPhase NextPhase (this DayPhase phase) {
			// The modulo ties this to four phases. Night is 3, plus 1 gives 4, and 4 modulo 4 is
			// 0, which is Dawn.
			return (DayPhase)(((int)phase + 1) % 4);
		}
	}
}
