/*
 * Tracks the displayed score and the best combo, and reports them to Kongregate and Google Play
 * Games when available. The stored gamemode decides whether scores add up or only the single best
 * trick is kept.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScoreManager : MonoBehaviour {

	public int curScore;

	public Text scoreValueText;
    public Text scoreLabelText;

    private bool isTimeTrial;

    private void Start () {
        #region GET GAMEMODE
        // Only 1 means time trial; any other value, including the default 0 for a missing key,
        // means best trick.
        isTimeTrial = (PlayerPrefs.GetInt("Gamemode", 0) == 1);
        if(isTimeTrial) scoreLabelText.text = "Score:";
        else scoreLabelText.text = "Best Trick:";
        #endregion
    } 

    public void AddScore(int amount) {
        
        if(isTimeTrial) { // time trial
            curScore += amount;
        }
        else { // best trick
            // For example, a current score of 120 stays 120 after a trick of 80, and a trick of
            // 200 replaces it.
            if (amount > curScore) curScore = amount;
        }

		scoreValueText.text = curScore.ToString();
        if(KongregateAPIBehaviour.instance) { // report best single trick to Kongregate
            // The raw trick amount is sent, not the running total.
            KongregateAPIBehaviour.instance.SubmitStat("BestSingleTrick", amount);
        }
        if (SignInManager.isSignedIn) {
            GooglePlayGames.PlayGamesPlatform.Instance.Events.IncrementEvent(GPGSIds.event_best_single_trick, (uint)amount);
        }

    }

    public int highCombo;

    public void AchievedCombo(int amount) {
        // Stats are reported only on a new high, so repeating an equal combo sends nothing.
        if(amount > highCombo) { // this combo is the best so far
            highCombo = amount;

            if (KongregateAPIBehaviour.instance) { // report best combo to Kongregate
                KongregateAPIBehaviour.instance.SubmitStat("BestComboMultiplier", highCombo);
            }
            if (SignInManager.isSignedIn) {
                GooglePlayGames.PlayGamesPlatform.Instance.Events.IncrementEvent(GPGSIds.event_best_combo_multiplier, (uint)highCombo);
            }
        }
    }
}
