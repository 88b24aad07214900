using UnityEngine;

/// <summary>
/// Spawns a Nyan Racing egg on rapid descent.
/// </summary>
public class NyanEggSpawner : MonoBehaviour {
    
    public GameObject nyanObject;       // Nyan racing object prefab

    private bool didNyan;               // already spawned egg?

	private void Update () {
        
        // spawn the egg object
        if(!didNyan) {                                          // if the egg hasn't been spawned yet
            if(GetComponent<Rigidbody>().velocity.magnitude > 50) {   // and we reach some hefty speed
                if(transform.position.y < -50) {                      // and we reach a negative threshold
                    didNyan = true;
                    GameObject nyanEgg = Instantiate(nyanObject, transform.position, transform.rotation);
                    nyanEgg.transform.parent = transform;
                    GameObject.FindGameObjectWithTag("Music").GetComponent<AudioSource>().enabled = false;
                }
            }
        }

        // magically guide the egg
        if(didNyan && !GetComponent<Rigidbody>().isKinematic)  {  // if there's an egg, and it's not at the final end 
           GetComponent<Rigidbody>().velocity = GetComponent<Rigidbody>().velocity.normalized * 10;
        }
	}
}
