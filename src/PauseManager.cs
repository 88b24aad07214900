/*
 * Toggles pause by setting the time scale to 0 or 1 and showing or hiding the pause panel.
 */
using UnityEngine;

public class PauseManager : MonoBehaviour {
    
    public bool isPaused;
    public DismissablePanel pausePanel;

    public void TogglePause() {
        // If time was already stopped elsewhere, pausing is blocked, but unpausing still works.
        if (!isPaused && Time.timeScale == 0) return;

        isPaused = !isPaused;
        
        if(isPaused) {
            Time.timeScale = 0f;
            pausePanel.BringIn();
        }
        else {
            Time.timeScale = 1f;
            pausePanel.Dismiss();
        }
    } 
}
