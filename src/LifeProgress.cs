/*
 * Draws a life meter by scaling an anchor transform and this renderer's texture. _dummyCompletion
 * is the target value: CarScript reads and changes it, and this class drains it by 0.02 per
 * second. _Completion is the value shown, and it moves toward the target at _SpeedOfProgress per
 * second. vecEnd keeps the anchor's viewport point for the pickup effect.
 */
using UnityEngine;

public class LifeProgress : MonoBehaviour
{
	public Transform _AnchorObjectTransform;
	
	public ProgressBarType _Type = ProgressBarType.Horizontal;
	
	private float _Completion = 0;
	
	public float _SpeedOfProgress;
	
	public Vector3 vecEnd;
	
	public enum ProgressBarType
	{
		Horizontal,
		Vertical,
	}
	
	private Vector2 mvTextureScale = new Vector2(1f, 1f);
	private Vector2 mvTextureOffset = new Vector2(0f, 0f);
	private Vector3 mvAnchorScale = new Vector3(1f, 1f, 1f);
	
	public float _dummyCompletion = 0.25f;
	
	// Use this for initialization
	void Start () {
		
		_Completion = 0.25f;
		
		if(_AnchorObjectTransform==null) {
			
			_AnchorObjectTransform = gameObject.transform;
		}
		
		vecEnd = Camera.main.WorldToViewportPoint(_AnchorObjectTransform.position);
		
	}
	
	public void setCompletion(float completion) {
		
		switch(_Type) {
		case ProgressBarType.Horizontal:
						mvTextureScale.x = completion;
			
						mvAnchorScale.x = completion;
			
						// Scale c with offset 1 - c shows the right end of the texture, e.g. 0.25
						// maps UVs 0.75 to 1.
						mvTextureOffset.x = 1 - completion;
			
						if(_AnchorObjectTransform!=null) {
							
							_AnchorObjectTransform.localScale = mvAnchorScale;
							
						}
			
						renderer.material.mainTextureScale = mvTextureScale;
						renderer.material.mainTextureOffset = mvTextureOffset;
			
						break;
		case ProgressBarType.Vertical:
			
						mvTextureScale.y = completion;
			
						mvAnchorScale.y = completion;
			
						mvTextureOffset.y = 0;
			
						_AnchorObjectTransform.localScale = mvAnchorScale;
			
						renderer.material.mainTextureScale = mvTextureScale;
						renderer.material.mainTextureOffset = mvTextureOffset;
			
						break;
		default:
						break;
		}
	}
	
	void FixedUpdate() {
		_dummyCompletion -= Time.deltaTime * 0.02f;
		
		// The value drawn is the one from before this step's MoveTowards, so the display trails by
		// one fixed step.
		setCompletion(_Completion);
		
		_Completion = Mathf.MoveTowards(_Completion, _dummyCompletion, _SpeedOfProgress * Time.deltaTime);
	}
	
	public void CompletionStatus(float completion)
	{
		// Sets the shown value at once, skipping the gradual approach.
		_Completion = completion;
		setCompletion(_Completion);
	}
}
