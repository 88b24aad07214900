using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows points for the current trick chain and applies the combo multiplier when it lands.
/// </summary>
public class TrickUIManager : MonoBehaviour
{
	public Text scoreValueText;
	public Text comboValueText;

	public delegate void BailHandler ();
	public event BailHandler onBail;

	private float curPoints;
	private int curCombo = 1;
	private Animator animator;
	private bool landingTrick;

	private ScoreManager scoreManager;

	void Start ()
	{
		animator = gameObject.GetComponent<Animator> ();

		scoreManager = FindObjectOfType<ScoreManager>();
	}

	// Adds `amount` to the current consecutive tricks counter
	public void AddPoints (float amount)
	{
		// If we were at 0 points, that means we're starting a trick
		if (curPoints == 0.0f)
		{
			animator.SetTrigger ("StartedTrick");
			animator.ResetTrigger ("ResetIdle");
			animator.ResetTrigger ("BailedTrick");
			animator.ResetTrigger ("LandedTrick");
		}

		curPoints += amount;

		scoreValueText.text = "+" + Mathf.Round (curPoints).ToString ();
		comboValueText.text = "X" + curCombo.ToString ();
	}

	// Called when we land a trick
	public void ConsolidateComboMultiplier ()
	{
		comboValueText.text = string.Empty;
		scoreValueText.text = "+" + Mathf.Round (curPoints * curCombo).ToString ();

		// 600 points at X2 adds 1200; combo rises after scoring, so the bonus applies from the
		// next trick.
		scoreManager.AddScore(Mathf.RoundToInt(curPoints * curCombo));

		// If we have more than 500 points from this trick, increment our combo
		if (curPoints >= 500.0f)
		{
			curCombo++;
		}

		scoreManager.AchievedCombo(curCombo);

		// Zero points marks the next AddPoints as a new trick.
		curPoints = 0.0f;
	}

	// Called when we reach the idle state
	public void EnteredIdleState ()
	{
		landingTrick = false;

		curPoints = 0.0f;
		scoreValueText.text = string.Empty;
	}

	// Called when we bail out of a trick
	public void BailTrick ()
	{
		if (curPoints == 0.0f)
		{
			// With no points, bailing only returns to idle; combo is kept and onBail is not
			// raised.
			animator.SetTrigger ("ResetIdle");
			return;
		}

		curPoints = 0.0f;
		curCombo = 1;

		animator.SetTrigger ("BailedTrick");
		landingTrick = true;

		if (onBail != null)
		{
			onBail ();
		}
	}
	
	// Called when we land a trick
	public void LandTrick ()
	{
		if (curPoints == 0.0f)
		{
			animator.SetTrigger ("ResetIdle");
			return;
		}

		animator.SetTrigger ("LandedTrick");
		landingTrick = true;
	}
}
