/*
 * Runs the last tutorial panel. StartStep shows the panel, marks the tutorial as done in
 * PlayerPrefs and starts a clock. After that, a tap moves to board selection.
 */
using UnityEngine;
using UnityEngine.Analytics;
using System.Collections.Generic;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;

public class DoneStep : MonoBehaviour
{
	private bool isOnStep = false;
	
	private DismissablePanel myPanel;
	
	private float doneTime;
	
	void Start ()
	{
		myPanel = gameObject.GetComponent<DismissablePanel> ();
	}
	
	// Called when we start the step
	public void StartStep ()
	{
		isOnStep = true;
		// Stores the time the panel opened, so Update can ignore taps for two seconds.
		doneTime = Time.time;
		
		myPanel.BringIn ();
		
		// Set as soon as the panel opens, so leaving before the final tap still counts as
		// finishing the tutorial.
		PlayerPrefs.SetInt("DidTutorial", 1);
	}
	
	void Update ()
	{
		if (isOnStep && (Time.time - doneTime) >= 2.0f)
		{
			if (Input.GetMouseButtonDown (0))
			{
				PlayerPrefs.SetInt ("Gamemode", 1);
				// LoadScene only takes effect when the frame ends, so the analytics and ad lines
				// below still run.
				SceneManager.LoadScene("ChooseBoard");

				// Track analytics
				Analytics.CustomEvent("FinishedEntireTutorial", new Dictionary<string, object>
				{
					{ "TimeSpent", Time.timeSinceLevelLoad }
				});

				Advertisement.Show();
			}
		}
	}
}
