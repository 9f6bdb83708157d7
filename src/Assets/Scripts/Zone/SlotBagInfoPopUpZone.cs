/*
 * Popup describing the reward bag in one slot and offering the single action that fits the slot's
 * status. setData finds the bag's definition among the purchasable bags and fills the reward texts
 * from the tier of the arena where it was received. It then shows one button through
 * setDataAsPerStatus. In CLAIMED, a once-per-second countdown reprices the remaining time and
 * switches to the open button at zero. Every handler ends in DestroyMe, and a successful claim
 * also marks the SlotZone EMPTY.
 */
using System;
using com.quavovel.bball.util;
using com.quavovel.util;
using com.quavovel.bball.manager;
using UnityEngine.UI;
using UnityEngine;

public class SlotBagInfoPopUpZone : BZone
{
    public Image bag;
    public Text credText;
    public Text cardText;
    public Text rareText;
    public Text epicText;
    public Text title;
    public Button claimedBtn;
    public Button claimBtn;
    public Button lockBtn;
    public Button openBtn;
    public Text claimedTimer;
    public Text claimedDiamond;
    public Text claimTimer;
    public Text lockDiamond;
    public TimeSpan remainingTime;
    /// <summary>
    /// diamondCost is the current price to finish the slot, minuteFactor the minutes one diamond
    /// buys, and myID the slot id passed to BagManager.
    /// </summary>
    int diamondCost;
    int costPerHour;
    int minuteFactor;
    int myID;
    SlotZone sZone;
    public GameObject blackBg;
    public GameObject Holder;
    public override void resetZoneState()
    {
        claimedBtn.onClick.RemoveAllListeners();
        claimBtn.onClick.RemoveAllListeners();
        lockBtn.onClick.RemoveAllListeners();
        openBtn.onClick.RemoveAllListeners();
        claimBtn.transform.SetActive(false);
        claimedBtn.transform.SetActive(false);
        lockBtn.transform.SetActive(false);
        openBtn.transform.SetActive(false);
        claimedTimer.text = string.Empty;
        claimedDiamond.text = string.Empty;
        claimTimer.text = string.Empty;
        lockDiamond.text = string.Empty;
    }
    public void setData(SlotRewardedBagInfo info, SlotStatus status,SlotZone sZone, TimeSpan t,int costPerHour, int id = -1)
    {
        // Registered so the popup closes itself before a PWF match starts.
        UIManager.Instance.gameUIManager.RegisterBeforeStartingPWFmatch(DestroyMe);
        int count = UIManager.Instance.getRewardedBagData<int>(rewardedBagDataRetType.purchaseBagCount, -1);
        InGameBagRewards inGameBag = null;
        this.costPerHour = costPerHour;
        // Integer division: costPerHour 12 gives 5 minutes per diamond, and 7 gives 8. costPerHour
        // must be between 1 and 60, since 0 throws here and values above 60 give a factor of 0
        // that is later used as a divisor.
        minuteFactor = 60 / costPerHour;
        remainingTime = t;
        myID = id;
        this.sZone = sZone;
        BagPackType tempType = BagPackType.BAG;
        bag.sprite = UIManager.Instance.gameUIManager.shopManager.sZone.bagsImages.BaseImages[BagManager.Instance.bagIndexFromString(info.rewardBagType.ToString(),out tempType)];
        // Bag types are matched by enum name, and the first match wins. If none matches, inGameBag
        // stays null, the reward texts keep their previous content, and only the status buttons
        // are set.
        for (int i = 0; i < count; i++)
        {
            if (string.Compare(info.rewardBagType.ToString(), UIManager.Instance.getRewardedBagData<InGameBagRewards>(rewardedBagDataRetType.puchaseRewardBagWithAllTier, i).rewardBagType.ToString()) == 0)
            {
                inGameBag = UIManager.Instance.getRewardedBagData<InGameBagRewards>(rewardedBagDataRetType.puchaseRewardBagWithAllTier, i);
                break;
            }
        }
        if (inGameBag != null)
        {
            title.text = inGameBag.myName.ToUpper();
            // receivedOnArena picks the tier, and only the tier's first reward is shown.
            BagTier tier = inGameBag.bagTier[info.receivedOnArena];
            Reward r = tier.reward[0];
            credText.text = r.credMin + " - " + r.credMax;
            cardText.text = "x" + r.totalCards;
            // The first guaranteed entry fills the rare text and the second fills the epic text.
            // Lengths above two match no case and leave both texts unchanged.
            switch (r.guaranteedCards.Length)
            {
                case 0:
                    rareText.text = "-";
                    epicText.text = "-";
                    break;
                case 1:
                    rareText.text = r.guaranteedCards[0].NoOfCards.ToString();
                    epicText.text = "-";
                    break;
                case 2:
                    rareText.text = r.guaranteedCards[0].NoOfCards.ToString();
                    epicText.text = r.guaranteedCards[1].NoOfCards.ToString();
                    break;
            }
        }

        setDataAsPerStatus(status);
    }

    /// <summary>
    /// resetZoneState runs first, so at most one of the four buttons is visible afterwards; EMPTY
    /// shows none.
    /// </summary>
    void setDataAsPerStatus(SlotStatus status)
    {
        resetZoneState();
        switch (status)
        {
            case SlotStatus.LOCKED:
                // Price rounds up: 47 minutes left with a factor of 5 is 9.4, so 10 diamonds.
                diamondCost = Mathf.CeilToInt((float)remainingTime.TotalMinutes / minuteFactor);
                lockDiamond.text = diamondCost.ToString();
                lockBtn.transform.SetActive(true);
                break;
            case SlotStatus.UNLOCKED:
                claimBtn.transform.SetActive(true);
                claimTimer.text = formatTime(remainingTime);
                break;
            case SlotStatus.CLAIMED:
                claimedTimer.text = string.Empty;
                claimedDiamond.text = Mathf.CeilToInt((float)remainingTime.TotalMinutes/minuteFactor).ToString();
                // Called by name, first at once and then every second; renaming StartTimer breaks
                // this without a compile error.
                InvokeRepeating("StartTimer", 0f, 1f);
                claimedBtn.transform.SetActive(true);
                break;
            case SlotStatus.READY:
                openBtn.transform.SetActive(true);
                // resetZoneState has just removed earlier listeners, so this is the only open
                // action.
                openBtn.onClick.AddListener(() =>
                {
                    BagManager.Instance.ClaimSlot(myID, 0);
                    sZone.setData(SlotStatus.EMPTY);
                    DestroyMe();
                });
                break;
        }
    }
    #region buttons
    /// <summary>
    /// Spends diamondCost and claims the slot when the player has enough hard currency; otherwise
    /// it shows the insufficient-currency popup. The popup closes in both cases.
    /// </summary>
    public void OnLockBtnClick()
    {
        if(CurrencyManager.Instance.isCurrencySufficientForPurchase(CurrencyType.HARD, diamondCost) == false)
        {
            UIManager.Instance.showInsufficientPopUP(string.Empty, CurrencyType.HARD);
        }else
        {
            CurrencyManager.Instance.subtractCurrency(CurrencyType.HARD, diamondCost);
            BagManager.Instance.ClaimSlot(myID, diamondCost);
            sZone.setData(SlotStatus.EMPTY);
        }
        DestroyMe();
    }
    /// <summary>
    /// Starts the slot's timer, then redraws the home screen slots at once so the change shows
    /// immediately.
    /// </summary>
    public void OnUnlockBtnClick()
    {
        BagManager.Instance.TimerStartedForSlot(myID);
        // for instant refection
      UIManager.Instance.homeScreenDisplayManager.mZone.bagSlotContainer.slotRewardedBagManager.ShowRewardedSlots();
        DestroyMe();

    }
    /// <summary>
    /// Same purchase flow as OnLockBtnClick, but diamondCost is the value last updated by the
    /// countdown.
    /// </summary>
    public void OnClaimedBtnClick()
    {
        if (CurrencyManager.Instance.isCurrencySufficientForPurchase(CurrencyType.HARD, diamondCost) == false)
        {
            UIManager.Instance.showInsufficientPopUP(string.Empty, CurrencyType.HARD);
        }else
        {
            CurrencyManager.Instance.subtractCurrency(CurrencyType.HARD, diamondCost);
            BagManager.Instance.ClaimSlot(myID, diamondCost);
            sZone.setData(SlotStatus.EMPTY);
        }
      
        DestroyMe();
    }

    public void OnOpenBtnClick()
    {
        BagManager.Instance.ClaimSlot(myID,0);
        sZone.setData(SlotStatus.EMPTY);
        UIManager.Instance.homeScreenDisplayManager.mZone.bagSlotContainer.slotRewardedBagManager.ShowRewardedSlots();
        DestroyMe();
    }
    #endregion
    #region PRIVATE FUNCTIONALITY
    /// <summary>
    /// Counts remainingTime down one second and reprices it. Example: 61 s becomes 60 s, which
    /// costs ceil(1/5) = 1 diamond with factor 5. At zero the repeat is cancelled, every button is
    /// hidden and the open button is shown.
    /// </summary>
    void StartTimer()
    {
        double TotalSec = remainingTime.TotalSeconds;
        TotalSec--;
        remainingTime = TimeSpan.FromSeconds(TotalSec);
        diamondCost = Mathf.CeilToInt((float)remainingTime.TotalMinutes/minuteFactor);
        if (TotalSec > 0 && remainingTime.TotalSeconds>0)
        {
            string timeStr = formatTime(remainingTime);
            claimedDiamond.text = diamondCost.ToString();
            claimedTimer.text = timeStr;
        }
        else
        {
            CancelInvoke("StartTimer");
            resetZoneState();
            openBtn.SetActive(true);
        }

    }

    /// <summary>
    /// Shows only the two largest units from the first non-zero one. For example, 1 day 0 hours
    /// gives "1D", 2 hours 5 minutes gives "2H 5M ", and under one second gives an empty string;
    /// some forms end with a space.
    /// </summary>
    string formatTime(TimeSpan ts)
    {
        string retString = string.Empty;
        if (ts.Days > 0)
        {
            if (ts.Hours > 0)
            {
                retString = ts.Days + "D " + ts.Hours + "H ";
            }
            else
            {

                retString = ts.Days + "D";
            }

        }
        else if (ts.Hours > 0)
        {
            if (ts.Minutes > 0)
            {
                retString = ts.Hours + "H " + ts.Minutes + "M ";
            }
            else
            {
                retString = ts.Hours + "H";
            }
        }
        else if (ts.Minutes > 0)
        {
            if (ts.Seconds > 0)
            {
                retString = ts.Minutes + "M " + ts.Seconds + "S ";
            }
            else
            {

                retString = ts.Minutes + "M ";
            }
        }
        else if (ts.Seconds > 0)
        {

            retString = ts.Seconds + "S";
        }
        return retString;
    }

    #endregion

    /// <summary>
    /// Plays the closing animation and waits 0.25 s before destroying, so the animation can run.
    /// The delayed call is made by method name.
    /// </summary>
    public void DestroyMe() {
        Holder.GetComponent<Animator>().SetTrigger("DisablePopupAnimation");
        Invoke("destroyObjAfterSomeTime", 0.25f);
    }
    private void destroyObjAfterSomeTime()
    {
        blackBg.SetActive(false);
        Destroy(gameObject);
    }
}
