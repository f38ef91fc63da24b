using UnityEngine;

public class BillboardLaub : MonoBehaviour
{
    private Transform mainCamTransform;
    private Transform cachedTransform;
	
	// Use this for initialization
	void Start () {
        // The camera transform is read once, so changing the main camera later is not followed.
        mainCamTransform = Camera.mainCamera.transform;
        cachedTransform = transform;
	}
	
	// Update is called once per frame
	void Update () {
        // Check to see if this object is actually in front of the camera, not behind it
        Vector3 pointInScreenSpace = mainCamTransform.InverseTransformPoint(cachedTransform.position);
        if (pointInScreenSpace.z >= 0f)
        {
            // Zeroing x and z makes the target the camera's x and z at this object's own height.
            // The sprite therefore turns only around the vertical axis.
            Vector3 lookAtVector = mainCamTransform.position - cachedTransform.position;
            lookAtVector.z = lookAtVector.x = 0f;
            cachedTransform.LookAt(mainCamTransform.position - lookAtVector);
            renderer.enabled = true;
        }
        else {
            renderer.enabled = false;
        }

    }
}
