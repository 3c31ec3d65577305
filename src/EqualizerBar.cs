using UnityEngine;
/// <summary>
/// Shows one band's level as a stack of units switched on or off.
/// </summary>
public class EqualizerBar : MonoBehaviour
{

	public float _VolumeLevel;

	public Vector2 _VolumeCutoffs = new Vector2(0f, 1f);

	private float mfVolumeWindow = 1f;

	public GameObject[] _EqualizerUnits;

	public Equalizer _Equalizer;

	public Material _SharedMaterial;

	private void Start()
	{
		_SharedMaterial = _Equalizer._SharedMaterial;
		// Window width is the band's level range; levels outside the cutoffs are clamped to it.
		mfVolumeWindow = _VolumeCutoffs.y - _VolumeCutoffs.x;
		for (int i = 0; i < _EqualizerUnits.Length; i++) {
			_EqualizerUnits[i].renderer.sharedMaterial = _SharedMaterial;
		}
	}
	
	public void setVolumeLevel(float pVolumeLevel)
	{
		_VolumeLevel = pVolumeLevel;
		float levelInWindow = _VolumeLevel - _VolumeCutoffs.x;
		if (levelInWindow < 0f) {
			levelInWindow = 0f;
		}
		if (levelInWindow > mfVolumeWindow) {
			levelInWindow = mfVolumeWindow;
		}
		if (_EqualizerUnits.Length == 0) {
			return;
		}
		float unitHeight = mfVolumeWindow / _EqualizerUnits.Length;
		// The index counts from the bottom of the window: example 4 units over 0 to 1, level 0.6
		// gives 0.6 / 0.25 = 2, so units 0 to 2 are shown; a louder band shows more units.
		int topUnit = (int)(levelInWindow / unitHeight);
		setEqualizerLevel(topUnit);
	}
	
	private void setEqualizerLevel(int plevel)
	{
		for (int i = 0; i < _EqualizerUnits.Length; i++) {
			if (i <= plevel) {
				_EqualizerUnits[i].SetActive(true);
			} else {
				_EqualizerUnits[i].SetActive(false);
			}
		}
	}
}
