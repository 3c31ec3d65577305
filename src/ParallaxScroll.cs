using UnityEngine;

/// <summary>
/// Parallax scroll.
/// 
/// Scrolls and loop's the textures of the renderer component 
/// </summary>
public class ParallaxScroll : MonoBehaviour {
    private float offsetValue;
    
	public float _Speed = 1.0f;	//Scroll speed
	
	Vector2 mTextureOffset = new Vector2(0,0);

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		// The offset keeps growing; the wrap of the texture handles the visual loop.
		offsetValue += Time.deltaTime * _Speed;
		mTextureOffset.x = offsetValue;
		// Reading renderer.material gives this renderer its own material instance, so other
		// objects using the shared material do not scroll.
		renderer.material.mainTextureOffset = mTextureOffset;
	}
}
