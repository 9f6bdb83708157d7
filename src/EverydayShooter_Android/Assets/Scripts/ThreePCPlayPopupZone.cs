/*
 * Holds inspector references for the 3PC play popup: prize pool, normal and HH fee views with
 * their currency images, best score, current position, and enabled or disabled play buttons.
 */
using UnityEngine;
using UnityEngine.UI;
using com.quavovel.util;

public class ThreePCPlayPopupZone : BZone {

	public GameObject mObj;
	public GameObject NormalFeeView;
	public GameObject HHFeeView;
	public Text prizePool;
	public Image prizePoolCurrency;
	public Text normalMatchFee;
	public Text dummyMatchFee;
	public Text HHMatchFee;
	public Text bestScore;
	public Text currentPosition;
	public Image normalFeeCurrency;
	public Image HHFeeCurrency;
	public Sprite softCurrency;
	public Sprite hardCurrency;
	public GameObject enabledPlayBtn;
	public GameObject disabledPlayBtn;

	public override void resetZoneState ()
	{
	}
}
