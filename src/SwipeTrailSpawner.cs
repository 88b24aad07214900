/*
 * Unless time is paused, each press spawns a trail prefab as a child, sends it this camera through
 * a SetCamera message, places it at the pointer and enables its TrailRenderer.
 */
using UnityEngine;

public class SwipeTrailSpawner : MonoBehaviour {

    public GameObject swipeTrailPrefab;

    private Camera cam;

	// Use this for initialization
	void Start () {
        // This must sit on a Camera object, whose camera converts pointer positions.
        cam = gameObject.GetComponent<Camera>();
	}
	
	// Update is called once per frame
	void Update () {

        if(Time.timeScale == 0)
        {
            return;
        }

        if(Input.GetMouseButtonDown(0))
        {
            GameObject trail = Instantiate(swipeTrailPrefab);
            trail.transform.parent = transform;
            // SendMessage requires a receiver with SetCamera on the prefab; without one, Unity
            // logs an error.
            trail.SendMessage("SetCamera", cam);
            trail.transform.position = cam.ScreenToWorldPoint(Input.mousePosition);
            // The trail is enabled only after its position is set, so its first point lies at the
            // pointer.
            trail.GetComponent<TrailRenderer>().enabled = true;
        }
	}
}
