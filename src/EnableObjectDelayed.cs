/*
 * Activates a target object delay seconds after this component starts, counted in scaled game
 * time.
 */
using UnityEngine;
using System.Collections;

public class EnableObjectDelayed : MonoBehaviour {

	public GameObject objectToEnable;
	public float delay;

	void Start () {
		StartCoroutine(EnableObject());
	}

	IEnumerator EnableObject () {

		yield return new WaitForSeconds(delay);

		objectToEnable.SetActive(true);
	}
}
