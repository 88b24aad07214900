/*
 * Keeps the camera rig on the skateboard and, while the board is grounded, turns it to the board's
 * heading, flipping 180 degrees when the board travels against the camera's facing. Flips happen
 * at most once per second, and for a second after each flip the turn is smoothed instead of
 * snapped.
 */
using UnityEngine;

public class CameraSkateboardFollow : MonoBehaviour {

	public Skateboard skateboard;
	public float rotSpeed = 1;
	
	public bool followBehind = true;
	private float lastSideSwitch = 0;
	
	void Update () {
		if (!skateboard) {
			return;	
		}
		
		transform.position = skateboard.transform.position;

		if (skateboard.IsAnyGrounded) {
			
			if (Time.time - lastSideSwitch > 1) {
				if (skateboard.GetComponent<Rigidbody>().velocity.magnitude > 0.5f) {
					Vector3 velSide = skateboard.GetComponent<Rigidbody>().velocity.normalized;
					
					// An angle over 90 degrees means the velocity points against the camera's
					// forward.
					float sidewaysVel = Vector3.Angle(transform.forward, velSide);
	
					if (sidewaysVel > 90) {
						followBehind = !followBehind;	
						lastSideSwitch = Time.time;
					}
				}
			}
			
			Vector3 targetRot = new Vector3 (0, skateboard.transform.rotation.eulerAngles.y, 0);
			if (followBehind) {
				targetRot.y += 180;
			}
	
			if (Time.time - lastSideSwitch < 1) {
				transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.Euler(targetRot),Time.deltaTime*rotSpeed);
			} else {
				transform.rotation = Quaternion.Euler(targetRot);
			}
		}
	}
}
