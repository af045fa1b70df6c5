/*
 * Finds and caches the first scene object of type T on first access. If none exists, it logs an
 * error and returns null.
 */
using UnityEngine;

public class Singleton<T> : MonoBehaviour where T : MonoBehaviour {
	protected static T _instance;
	
	// static
	public static T Instance {
		get {
			if (_instance == null) {
				_instance = (T) FindObjectOfType(typeof(T));
				
				if (_instance == null) {
					Debug.LogError("An instance of " + typeof(T) + " is needed in the scene, but there is none.");
				}
			}
			
			return _instance;
		}
	}
}
