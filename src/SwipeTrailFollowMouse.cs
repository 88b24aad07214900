/*
 * Keeps a trail under the pointer through the camera given to SetCamera. On release it moves the
 * trail one unit along +z and removes this component, leaving the trail in place.
 */
using UnityEngine;

public class SwipeTrailFollowMouse : MonoBehaviour {
    private Camera cam;

    public void SetCamera(Camera camera)
    {
        cam = camera;
    }

    // Update is called once per frame
    void Update () {
		
        if(cam)
        {
            transform.position = cam.ScreenToWorldPoint(Input.mousePosition);
        }

        if(Input.GetMouseButtonUp(0))
        {
            transform.position += Vector3.forward;

            Destroy(this);
        }
	}
}
