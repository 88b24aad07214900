/*
 * Runs the flip tutorial step. StartStep shows the panel and turns on ProgressStep. ProgressStep
 * adds to a slider and, once the slider reaches 1, hands off to the next panel.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine.Analytics;

public class FlipTrickStep : MonoBehaviour
{
	public Slider progressSlider;
	public DismissablePanel nextStepPanel;
	
	private bool isOnStep = false;
	
	private DismissablePanel myPanel;
	
	void Start ()
	{
		myPanel = gameObject.GetComponent<DismissablePanel> ();
	}
	
	// Called when we start the step
	public void StartStep ()
	{
		isOnStep = true;
		myPanel.BringIn ();
	}
	
	public void ProgressStep (float progress)
	{
		// Progress sent before StartStep or after the step ends is ignored.
		if (!isOnStep)
		{
			return;
		}
		
		progressSlider.value += progress;
		
		if (progressSlider.value >= 1.0f)
		{
			// Cleared first, so that further progress calls cannot start the next step twice.
			isOnStep = false;
			myPanel.Dismiss ();
			nextStepPanel.BringIn ();
			
			// Start next step
			nextStepPanel.SendMessage ("StartStep");

			// Track analytics
			Analytics.CustomEvent("FinishedTutorialFlipStep", new Dictionary<string, object>
			{
				{ "TimeSpent", Time.timeSinceLevelLoad }
			});
		}
	}
}
