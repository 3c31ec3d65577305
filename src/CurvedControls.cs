/*
 * Pushes Offset to the _QOffset shader property of the listed materials and of each listed
 * object's own renderer material, and places the listed objects at Offset times mfScale plus
 * DefaultOffset. Awake does this once with Offset zeroed, and Update repeats it every frame unless
 * debugMode is set.
 */
using UnityEngine;

public class CurvedControls : MonoBehaviour {
	
	public Material[] Mats;
	public GameObject[] Objs;
	public GameObject[] MatObj;
	public float zValue;
	
	private Vector3 vPosition = new Vector3(0f, 0f, 0f);
	
	public Vector2 Offset = Vector2.zero;
	public Vector2 DefaultOffset = Vector2.zero;
	
	public bool debugMode;
	
	public float mfScale = 0.5f;
	
	// Use this for initialization
	void Start () {
		Offset = Vector2.zero;
	}
	
	void Awake() {
			Offset = Vector2.zero;
			foreach(Material lMaterial in Mats) {
				lMaterial.SetVector("_QOffset", Offset);
			}
		
			foreach(GameObject mo in MatObj) {
				mo.renderer.material.SetVector("_QOffset", Offset);
			}
		
			foreach(GameObject m in Objs) {
				// Only X and Y are written, so every object lands at Z 0; e.g. Offset (2, 0),
				// scale 0.5 and DefaultOffset (1, 1) give (2, 1, 0).
				vPosition.x = Offset.x * mfScale + DefaultOffset.x;
				vPosition.y = Offset.y * mfScale + DefaultOffset.y;
				m.transform.position = vPosition;
			}
	}
	
	// Update is called once per frame
	void Update () {
		if(!debugMode) {
			foreach(Material lMaterial in Mats) {
				lMaterial.SetVector("_QOffset", Offset);
			}
			
			foreach(GameObject mo in MatObj) {
				mo.renderer.material.SetVector("_QOffset", Offset);
			}
			
			foreach(GameObject m in Objs) {
				vPosition.x = Offset.x * mfScale + DefaultOffset.x;
				vPosition.y = Offset.y * mfScale + DefaultOffset.y;
				m.transform.position = vPosition;
			}
		}
	}
}
