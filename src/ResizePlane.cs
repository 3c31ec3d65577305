/*
 * Once, on the first LateUpdate, scales the object's x by the screen aspect ratio relative to 4:3.
 */
using UnityEngine;

public class ResizePlane : MonoBehaviour {

    private float width;
    private bool adjusted = false;

    void Awake() {

    }

    void Start() {
    }


    void Adjust() {
        // At 1920x1080, 1.778 × 0.75 ≈ 1.33, so x grows a third; 4:3 leaves it unchanged.
        width = (float)Screen.width / (float)Screen.height * 0.75f;
        transform.localScale = new Vector3(transform.localScale.x * width, transform.localScale.y, transform.localScale.z);
        Debug.Log(transform.localScale);
        adjusted = true;
    }

    void LateUpdate() {
        if (!adjusted) Adjust();
    }
}
