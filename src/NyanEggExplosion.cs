/*
 * After a configured delay, spawns an explosion here, freezes the root rigidbody and destroys the
 * root one second later.
 */
using UnityEngine;
using System.Collections;

public class NyanEggExplosion : MonoBehaviour {

    public GameObject explosionPrefab;
    public float delay;

    public GameObject nyanSound;
    
    private void Start () {
        StartCoroutine(Explode());
    }

    // delay, and execute explosion
    private IEnumerator Explode() {
        yield return new WaitForSeconds(delay);
        // The sound object is detached first so that destroying the root does not also destroy it.
        nyanSound.transform.parent = null;
        Instantiate(explosionPrefab, transform.position, transform.rotation);
        transform.root.gameObject.GetComponent<Rigidbody>().isKinematic = true;
        Destroy(transform.root.gameObject, 1);
    }
    
	private void Update () {
	
	}
}
