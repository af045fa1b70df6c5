/*
 * Holds the generator charge and shows it through one texture per level. Charge accepts only
 * increases, and each one plays a sound and swaps in the matching texture. Reaching the last index
 * unlocks the door and turns on the outpost light, and the door light turns green.
 */
using UnityEngine;

public class ChargeMeter : MonoBehaviour {
	
	private int _charge;
	private int maximumCharge;
	
	private Renderer generatorMeter;
	public Texture2D[] meterCharge;
	
	public Light doorLight;
	public GameObject currentDoor;
	
	private DoorManager doorManager;
	
	public Light outpostLight;
	
	public int Charge {
		get { 
			return _charge;
		}
		set {
			// Equal or lower values are ignored, so charge never drops and repeated sets don't
			// replay the sound.
			if (value > _charge) {
				_charge = value;
				audio.Play();
				
				// Change battery texture
				generatorMeter.material.mainTexture = meterCharge[_charge];
			
				
				if (_charge >= maximumCharge) {
					doorManager.Unlock();
					
					if (outpostLight != null)
						outpostLight.enabled = true;
				
					// Change light color
					if (doorLight != null)
						doorLight.color = Color.green;
				}
			}
		}
	}

	void Awake() {
		generatorMeter = renderer;
		doorManager = currentDoor.GetComponent<DoorManager>();
	}

	// Use this for initialization
	void Start () {
		_charge = 0;
		// Full means the last texture index. With five textures, for example, a charge of 4 is
		// full.
		maximumCharge = meterCharge.Length - 1;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public bool IsFull () {
		return (_charge >= maximumCharge);
	}
}
