/*
 * Holds the seven-day reward screen's day objects, the on, done and off sprites for weekdays and
 * weekends, the claim button, reward icons, fly objects, background and exit animator.
 */
using UnityEngine;
using UnityEngine.UI;
using com.quavovel.util;
using com.quavovel.bball.util;

public class SevenDayRetentionZone : BZone 
{
	public GameObject[] sevenDayObjects;
	public Sprite weekDayOn;
	public Sprite weekDayDone;
	public Sprite weekDayOff;
	public Sprite weekendOn;
	public Sprite weekendDone;
	public Sprite weekendOff;
	public Button ClaimButton;
	public Sprite CredIcon;
	public Sprite DiamondIcon;
	public Sprite BagIcon;
	public GameObject credFly;
	public GameObject diamondFly;
	public Image BG;
	public Animator exitAnimator;

	public override void resetZoneState ()
	{

	}
}
