/*
 * Shows one bag slot on the home screen in one of five states, each with its own child panel, and
 * drives its countdown. setData hides every panel, stores status, id and bag info, then shows the
 * panel for the status, fills in the bag sprite, court label and timer text, and sets up that
 * panel's button. For CLAIMED it computes the time left from the unlock start time and starts
 * StartTimer once a second. StartTimer counts that shared remaining time down, shows the diamond
 * price, and when time runs out stops and asks the rewarded-slot manager to redraw the slots.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using com.quavovel.bball.util;
using com.quavovel.util;
using com.quavovel.bball.manager;
public class SlotZone : BZone
{
	public Transform emptySlot;
	public Transform readySlot;
	public Transform claimedSlot;
	public Transform lockSlot;
	public Transform unlockSlot;
	public GameObject PopUp;
	public Image readySlotBag;
	public Image claimSlotBag;
	public Image lockSlotBag;
	public Image unlockSlotBag;
	public Text claimSlotTimer;
	public Text lockSlotTimer;
	public Text unlockSlotTimer;
	public Text claimSlotDiamond;
	public Text lockArena;
	public Text unlockedArena;
	public SlotStatus myStatus;
	public int myID;
	public SlotRewardedBagInfo myInfo;

	/// <summary>
	/// Server time read once when a CLAIMED slot is set up; the countdown then runs from
	/// remainingTime alone.
	/// </summary>
	private DateTime currentTime;
	/// <summary>
	/// Shared by the CLAIMED setup, the StartTimer ticks and the claimed-slot popup, which reads it
	/// when clicked and so gets the current value.
	/// </summary>
	private TimeSpan remainingTime;
	/// <summary>
	/// Set by setData for LOCKED, UNLOCKED and CLAIMED, and read by StartTimer to turn minutes into
	/// a diamond count.
	/// </summary>
	private int costPerHour;

	/// <summary>
	/// Hides all five panels so the next setData can show just one.
	/// </summary>
	public override void resetZoneState()
	{
		this.emptySlot.SetActive(false);
		this.readySlot.SetActive(false);
		this.claimedSlot.SetActive(false);
		this.lockSlot.SetActive(false);
		this.unlockSlot.SetActive(false);
	}

	/// <summary>
	/// Every case except EMPTY reads info.rewardBagType, so those statuses need a bag info; id
	/// defaults to -1 for an empty slot.
	/// </summary>
	public void setData(SlotStatus status, int id = -1, SlotRewardedBagInfo info = null)
	{
		this.resetZoneState();
		this.myStatus = status;
		this.myID = id;
		this.myInfo = info;
		// ts stays zero when info is null; the LOCKED and UNLOCKED cases compute it again
		// themselves.
		TimeSpan ts = new TimeSpan();
		float totalTime;
		if (info != null) {
			totalTime = Singleton<BagManager>.Instance.UnlockTimeHour(info.rewardBagType);
			ts = TimeSpan.FromHours(totalTime);
		}
		BagPackType bagPack = BagPackType.BAG;
		switch (status) {
		case SlotStatus.EMPTY:
			emptySlot.SetActive(true);
			break;
		case SlotStatus.READY:
			readySlotBag.sprite = Singleton<UIManager>.Instance.gameUIManager.shopManager.sZone.bagsImages.BaseImages[Singleton<BagManager>.Instance.bagIndexFromString(info.rewardBagType.ToString(), out bagPack)];
			readySlot.SetActive(true);

			// Listeners are cleared before adding, so calling setData again on the same cell does
			// not stack handlers and claim twice.
			readySlot.GetComponent<BButton>().onClick.RemoveAllListeners();
			readySlot.GetComponent<BButton>().onClick.AddListener(() => {
				Singleton<BagManager>.Instance.ClaimSlot(myID, 0);
				// After claiming, the cell redraws itself as empty without waiting for a full
				// refresh.
				setData(SlotStatus.EMPTY);
			});
			break;
		case SlotStatus.LOCKED:
			lockSlotBag.sprite = Singleton<UIManager>.Instance.gameUIManager.shopManager.sZone.bagsImages.BaseImages[Singleton<BagManager>.Instance.bagIndexFromString(info.rewardBagType.ToString(), out bagPack)];
			lockArena.text = "COURT " + (myInfo.receivedOnArena + 1);
			ts = TimeSpan.FromHours(Singleton<BagManager>.Instance.UnlockTimeHour(info.rewardBagType));
			costPerHour = Singleton<BagManager>.Instance.GetEarlyOpenCosting(info.rewardBagType);
			lockSlotTimer.text = formatTime(ts);
			lockSlot.GetComponent<BButton>().onClick.RemoveAllListeners();
			lockSlot.GetComponent<BButton>().onClick.AddListener(() => {
				GameObject bagInfoPopUp = Instantiate(PopUp);
				bagInfoPopUp.transform.SetParent(GameObject.Find("Canvas/Game").transform, false);
				// The popup gets the full unlock duration (ts) and the price per hour, not a
				// running countdown.
				bagInfoPopUp.GetComponent<SlotBagInfoPopUpZone>().setData(myInfo, SlotStatus.LOCKED, this, ts, costPerHour, id);
			});
			lockSlot.SetActive(true);
			break;
		case SlotStatus.UNLOCKED:
			unlockSlotBag.sprite = Singleton<UIManager>.Instance.gameUIManager.shopManager.sZone.bagsImages.BaseImages[Singleton<BagManager>.Instance.bagIndexFromString(info.rewardBagType.ToString(), out bagPack)];
			unlockedArena.text = "COURT " + (myInfo.receivedOnArena + 1);
			totalTime = Singleton<BagManager>.Instance.UnlockTimeHour(info.rewardBagType);
			ts = TimeSpan.FromHours(totalTime);
			costPerHour = Singleton<BagManager>.Instance.GetEarlyOpenCosting(info.rewardBagType);
			unlockSlotTimer.text = formatTime(ts);
			unlockSlot.GetComponent<BButton>().onClick.RemoveAllListeners();
			unlockSlot.GetComponent<BButton>().onClick.AddListener(() => {
				GameObject bagInfoPopUp = Instantiate(PopUp);
				bagInfoPopUp.transform.SetParent(GameObject.Find("Canvas/Game").transform, false);
				bagInfoPopUp.GetComponent<SlotBagInfoPopUpZone>().setData(myInfo, SlotStatus.UNLOCKED, this, ts, costPerHour, id);
			});
			unlockSlot.SetActive(true);
			break;
		case SlotStatus.CLAIMED:
			// Stops any earlier countdown so a second InvokeRepeating does not make the timer tick
			// twice per second.
			this.CancelInvoke("StartTimer");
			claimSlotTimer.text = string.Empty;
			costPerHour = Singleton<BagManager>.Instance.GetEarlyOpenCosting(info.rewardBagType);
			claimedSlot.SetActive(true);
			claimSlotBag.sprite = Singleton<UIManager>.Instance.gameUIManager.shopManager.sZone.bagsImages.BaseImages[Singleton<BagManager>.Instance.bagIndexFromString(info.rewardBagType.ToString(), out bagPack)];

			claimedSlot.GetComponent<BButton>().onClick.RemoveAllListeners();
			claimedSlot.GetComponent<BButton>().onClick.AddListener(() => {
				GameObject bagInfoPopUp = Instantiate(PopUp);
				bagInfoPopUp.transform.SetParent(GameObject.Find("Canvas/Game").transform, false);
				bagInfoPopUp.GetComponent<SlotBagInfoPopUpZone>().setData(myInfo, SlotStatus.CLAIMED, this, remainingTime, costPerHour, id);
			});

			currentTime = Singleton<UIManager>.Instance.gameUIManager.credboostManager.CurrentServerTime();
			DateTime claimedTime = new DateTime();
			// If the string does not parse, TryParse leaves claimedTime at DateTime.MinValue, so
			// remainingTime is negative and the first tick goes straight to the refresh branch.
			DateTime.TryParse(info.unlockStartTimer, out claimedTime);
			float unlockHour = Singleton<BagManager>.Instance.UnlockTimeHour(info.rewardBagType);
			claimedTime = claimedTime.AddHours(unlockHour);
			// Example: unlock started at 10:00, unlock time 3 hours, server time 11:30 gives
			// 1:30:00 left.
			remainingTime = claimedTime - currentTime;

			// Zero delay runs the first tick at once, so timer and diamond text show up without a
			// one-second gap.
			this.InvokeRepeating("StartTimer", 0f, 1f);
			break;
		}
	}

	/// <summary>
	/// Each call removes one second, matching the 1 s repeat rate. costingMinutes uses integer
	/// division: costPerHour 6 gives 10 minutes per diamond, so 95 minutes left shows ceil(9.5) =
	/// 10 diamonds.
	/// </summary>
	void StartTimer() {
		double totalTimeInSeconds = remainingTime.TotalSeconds;
		int costingMinutes = 60 / costPerHour;
		totalTimeInSeconds--;
		remainingTime = TimeSpan.FromSeconds(totalTimeInSeconds);
		claimSlotDiamond.text = Mathf.CeilToInt((float)remainingTime.TotalMinutes / (float)costingMinutes).ToString();

		// When time reaches zero the countdown stops and the whole slot list is rebuilt, which
		// moves this slot into its next state.
		if (totalTimeInSeconds > 0 && remainingTime.TotalSeconds > 0) {
			string textTime = formatTime(remainingTime);
			claimSlotTimer.text = textTime;
		} else {
			this.CancelInvoke("StartTimer");
			Singleton<UIManager>.Instance.homeScreenDisplayManager.mZone.bagSlotContainer.slotRewardedBagManager.ShowRewardedSlots();
		}
	}

	/// <summary>
	/// Shows at most the two largest units, starting from the first non-zero one: 1 day 5 h 30 m
	/// gives "1D 5H ", 2 h 0 m gives "2H", 1 day 0 h 30 m gives "1D". Zero or negative spans give
	/// an empty string.
	/// </summary>
	string formatTime(TimeSpan ts) {
		string retString = string.Empty;
		if (ts.Days > 0) {
			if (ts.Hours > 0) {
				retString = ts.Days + "D " + ts.Hours + "H ";
			} else {
				retString = ts.Days + "D";
			}
		} else if (ts.Hours > 0) {
			if (ts.Minutes > 0) {
				retString = ts.Hours + "H " + ts.Minutes + "M ";
			} else {
				retString = ts.Hours + "H";
			}
		} else if (ts.Minutes > 0) {
			if (ts.Seconds > 0) {
				retString = ts.Minutes + "M " + ts.Seconds + "S ";
			} else {
				retString = ts.Minutes + "M ";
			}
		} else if (ts.Seconds > 0) {
			retString = ts.Seconds + "S";
		}
		return retString;
	}
}
