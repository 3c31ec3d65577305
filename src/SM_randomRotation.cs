/*
 * Once at start, turns the object by a random angle on each axis, within plus or minus that axis's
 * limit.
 */
using UnityEngine;

public class SM_randomRotation : MonoBehaviour
{
    public float rotationMaxX;
    public float rotationMaxZ;
    public float rotationMaxY = 360f;
    
    void Start()
    {
        float rand1 = Random.Range(-rotationMaxX, rotationMaxX);
        float rand2 = Random.Range(-rotationMaxY, rotationMaxY);
        float rand3 = Random.Range(-rotationMaxZ, rotationMaxZ);

        // Adds to the rotation set in the scene, in local space, rather than replacing it.
        transform.Rotate(rand1, rand2, rand3);

    }
}
