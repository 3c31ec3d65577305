/*
 * Runs the shield power. A first button press sets the car's Invisible flag, which makes CarScript
 * ignore obstacles; it also spawns the shield as the car's child and swaps all player renderers to
 * invisibleMaterial. A second press starts a blinking countdown in Update that alternates the
 * materials ShieldWarnings times. After the countdown the shield turns off, the materials are
 * restored and the shield is destroyed. Presses during the countdown are ignored.
 */
using UnityEngine;

public class PlayerPower : MonoBehaviour {
	
	public Material originalMaterial;
	public Material invisibleMaterial;
	
	public GameObject[] PlayerObjects;
	public CarScript _CarScript;
	public GameObject _ShieldPrefab;
	public Vector3 _ShieldOffset;
	public float _ShieldDuration = 5f;
	public int ShieldWarnings = 10;
	
	private GameObject mShield;
	
	private float warningCount = 0.1f;
	private float count;
	private int warningLeft;
	
	private bool mbInvisible = false;
	private bool mbShieldStateOn = true;
	private bool mbShieldDepleted = false;
	
	// Use this for initialization
	void Start() {
		for(int i = 0; i < PlayerObjects.Length; i++) {
			PlayerObjects[i].renderer.sharedMaterial = originalMaterial;
		}
	}
	
	// Update is called once per frame
	void Update() {
		if(mbShieldDepleted && warningLeft > 0) {
			count += Time.deltaTime;
			// The blink interval shrinks as warnings run out: with 10 left it is 0.5 s, with 1
			// left it is 0.05 s.
			if(count >= (warningCount * warningLeft) / 2) {
				count = 0;
				mbShieldStateOn = !mbShieldStateOn;
				// Only the materials and mbInvisible toggle here; the car stays protected until
				// playerShieldEnable(false) runs.
				playerSetVisible(mbShieldStateOn);
				--warningLeft;
			}
		}
		else if(mbShieldDepleted) {
			count = 0;
			mbShieldStateOn = !mbShieldStateOn;
			playerShieldEnable(false);
			warningLeft = 0;
		}
	}
	
	void playerShieldEnable(bool pEnable) {
		mbInvisible = pEnable;
		_CarScript.Invisible = pEnable;
		
		if(mbInvisible) {
			// Reuses an existing shield instead of spawning a second one.
			if(mShield == null) {
				mShield = Instantiate(_ShieldPrefab,
										  _CarScript.gameObject.transform.position +
										 _ShieldOffset,
										  Quaternion.identity) as GameObject;
				mShield.transform.parent = _CarScript.gameObject.transform;
			}
			playerSetVisible(false);
			
		}
		else {
			mbShieldDepleted = false;
			playerSetVisible(true);
			if(mShield != null) {
				Destroy(mShield);
				mShield = null;
			}
		}
	}
	
	void playerSetVisible(bool pbVisible) {
		if(pbVisible) {
			mbInvisible = !pbVisible;
			for(int i = 0; i < PlayerObjects.Length; i++) {
				PlayerObjects[i].renderer.sharedMaterial = originalMaterial;
			}
		}
		else {
			mbInvisible = !pbVisible;
			for(int i = 0; i < PlayerObjects.Length; i++) {
				PlayerObjects[i].renderer.sharedMaterial = invisibleMaterial;
			}
		}
	}
	
	public void onPowerButton() {
		if(!mbShieldDepleted) {
			if(!mbInvisible) {
				playerShieldEnable(true);
			}
			else {
				mbShieldStateOn = true;
				mbShieldDepleted = true;
				warningLeft = ShieldWarnings;
			}
		}
	}
}
