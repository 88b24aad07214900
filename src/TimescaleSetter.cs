using UnityEngine;

/// <summary>
/// Resumes play after TimeLimitManager.Start sets timeScale to zero, when target is 1.
/// </summary>
public class TimescaleSetter : MonoBehaviour
{
	// The target timescale
	public float targetTimescale = 1.0f;
	
	// Sets the timescale to our target timescale
	public void SetTimescale ()
	{
		Time.timeScale = targetTimescale;
	}
}
