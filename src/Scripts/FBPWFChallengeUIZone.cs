using UnityEngine;
using UnityEngine.UI;
using com.quavovel.util;

// The toast of a friend's challenge: who, which court, entry fee and prize, with PLAY and NOT NOW.
public class FBPWFChallengeUIZone : BZone
{
	public Animator animator;
	public RawImage proPic;
	public Text userName;
	public Text challengeArenaName;
	public Text entryFee;
	public Text prizeAmount;
	public Button play;
	public Button notNow;
	public Sprite disabledButton;

	public override void resetZoneState()
	{
		play.enabled = true;
		notNow.enabled = true;
	}
}
