/*
 * Each OnGUI pass shows red labels with the object's position rounded to 0.1 and its rigidbody
 * speed rounded to 0.01.
 */
using UnityEngine;

public class SkateboardDebugInfo : MonoBehaviour {
    void OnGUI()
    {
        GUI.color = Color.red;
        GUILayout.Label("Position x:" + (Mathf.Round(transform.position.x * 10f) / 10f) + " y: " + (Mathf.Round(transform.position.y * 10f) / 10f) + " z: " + (Mathf.Round(transform.position.z * 10f) / 10f));
        GUILayout.Label("Speed: " + (Mathf.Round(GetComponent<Rigidbody>().velocity.magnitude * 100f) / 100f));
    }
}
