/*
 * Shows the welcome panel and waits for a tap. The tap dismisses the panel, brings in the next
 * panel and starts that panel's step, and then this component stops.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.Analytics;

public class WelcomeStep : MonoBehaviour
{
	private DismissablePanel myPanel;
	public DismissablePanel nextStepPanel;

	void Start ()
	{
		myPanel = gameObject.GetComponent<DismissablePanel> ();
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (Input.GetMouseButtonDown (0))
		{
			myPanel.Dismiss ();
			nextStepPanel.BringIn ();
			// SendMessage reaches whichever step script is on the next panel's object.
			nextStepPanel.gameObject.SendMessage ("StartStep");

			// Stops Update, so later taps cannot start the next step again.
			enabled = false;

			// Track analytics
			Analytics.CustomEvent("FinishedTutorialWelcomeStep", new Dictionary<string, object>
			{
				{ "TimeSpent", Time.timeSinceLevelLoad }
			});
		}
	}
}
