/*
 * Starts the ending cutscenes as coroutines on the singleton and lets only one definitive ending
 * play. Start loads the strings for both endings. The regular ending and special part 2 each set a
 * shared flag that turns every later ending call into a no-op.
 */
using UnityEngine;

public class EndingManager : Singleton<EndingManager> {

	public RegularEnding regularEnding = new RegularEnding();
	public SpecialEnding specialEnding = new SpecialEnding();
	
	private static bool isDefinitiveEndingTriggered = false;
	
	private void Start () {
		isDefinitiveEndingTriggered = false;	
		regularEnding.Initialize();
		specialEnding.Initialize();	
	}
	
	private void Update () {
	
	}
	
	public static void PlayRegularEnding() {		
		if (!isDefinitiveEndingTriggered) {
			Instance.StartCoroutine(Instance.regularEnding.PlayEndingSequence());
			isDefinitiveEndingTriggered = true;
		}
	}
	
	/// <summary>
	/// Part 1 leaves the flag clear, so the regular ending or part 2 can still follow it.
	/// </summary>
	public static void PlaySpecialEndingPart1() {		
		if (!isDefinitiveEndingTriggered) {
			Instance.StartCoroutine(Instance.specialEnding.PlayEndingPart1());
		}
	}
	
	public static void PlaySpecialEndingPart2() {		
		if (!isDefinitiveEndingTriggered) {
			Instance.StartCoroutine(Instance.specialEnding.PlayEndingPart2());		
			isDefinitiveEndingTriggered = true;
		}
	}
}
