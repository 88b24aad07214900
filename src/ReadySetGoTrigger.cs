/*
 * Fires the countdown animation trigger on the first left click, then disables itself so it fires
 * only once.
 */
using UnityEngine;

public class ReadySetGoTrigger : MonoBehaviour {

    public Animator animator;
	
	private void Update () {
        if(Input.GetMouseButtonDown(0)) { // clicked
            animator.SetTrigger("StartCountdown");
            this.enabled = false;
        }
	}
}
