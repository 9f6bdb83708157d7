/*
 * Holds inspector references for the 3PC end-of-game panel: round, score, record and accuracy
 * texts plus continue and play-again buttons; resetting does nothing.
 */
using UnityEngine;
using UnityEngine.UI;
using com.quavovel.util;
public class ThreePCGameEndZone : BZone {
	public GameObject mObj;

	public GameObject scoreText;
	public GameObject newRecordText;


	public Text round;
	public Text score;
	public Text bestScore;
	public Text accuracy;
	public Text bestAccuracy;

	public GameObject continueBtn;
	public GameObject playAgainBtn;

	public override void resetZoneState ()
	{
	
	}
}
