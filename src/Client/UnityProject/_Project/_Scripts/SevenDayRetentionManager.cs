/*
 * Runs the seven-day daily login reward panel. startEngine checks the last claim, stored in user
 * stats as "<serverTime>_<dayIndex>", against the server time to pick today's slot or mark the
 * user ineligible. If eligible, each slot is filled with its prize, and showPrize animates earlier
 * slots and arms the current slot and the Claim button. A claim plays a currency fly effect or
 * claims a bag, writes the new claim string, clears SDR_InAction and schedules a local push for
 * the next day. The bag slot container stays hidden while the panel is active and is shown again
 * on exit.
 */
using UnityEngine;
using System.Collections;
using com.quavovel.bball.api;
using System;
using com.quavovel.bball.data;
using com.quavovel.bball.util;
using com.quavovel.bball.tournament;
using UnityEngine.UI;
using com.quavovel.bball.play.manager;
using com.quavovel.bball.play.data;
using com.quavovel.util;
using com.quavovel.bball.VFX;
using com.quavovel.bball.manager;
using com.quavovel.bball.PlayerInfo;

[RequireComponent(typeof(SevenDayRetentionZone))]
public class  SevenDayRetentionManager : Singleton<SevenDayRetentionManager>
{


    private  SevenDayRetentionZone _mZone;

    /// <summary>
    /// Holds the slot objects, slot sprites, buttons and animators the panel drives.
    /// </summary>
    public SevenDayRetentionZone myZone;
    private bool once = false;
    /// <summary>
    /// Separates the date part from the day index in the stored claim string.
    /// </summary>
    string DateDayDividerSymbol = "_";
    /// <summary>
    /// Index 7 wraps back to 0, so indices run 0 to 6.
    /// </summary>
    int maxDayBeforeRebound = 7;
    /// <summary>
    /// Filled through the out parameter in checkForSevenDayRetentionPolicy.
    /// </summary>
    int dayIndexForPrize = -1;
    public void startEngine()
    {
        checkForSevenDayRetentionPolicy();
    }
    /// <summary>
    /// Adds this panel to the first team-1 player's no-rotate screen list. OnDisable and OnDestroy
    /// remove it again.
    /// </summary>
    void OnEnable()
    {
        if (BManager<ChallengeManager>.Instance != null && BManager<ChallengeManager>.Instance.teamManager.mZone.playersTeam1.Count > 0)
            BManager<ChallengeManager>.Instance.teamManager.mZone.playersTeam1[0].GetComponent<PlayerTransformController>().playerNoRotateScreens.Add(this.gameObject);

    }

    /// <summary>
    /// When the user is ineligible, shows the bag container again (checkEligibility_GetDay hid it)
    /// and hides the panel.
    /// </summary>
    public void checkForSevenDayRetentionPolicy()
    {
        int dayIndexForLastPrize;
        bool eligible;
        checkEligibility_GetDay(out dayIndexForPrize, out dayIndexForLastPrize, out eligible);
        if (!eligible)
        {
            Singleton<UIManager>.Instance.homeScreenDisplayManager.mZone.bagSlotContainer.mObj.SetActive(true);
            this.gameObject.SetActive(false);
            return;
        }
        updateValues(dayIndexForPrize);
        StartCoroutine(showPrize(dayIndexForPrize, dayIndexForLastPrize));
    }
    /// <summary>
    /// Sets volume to 1 when the global sound volume is non-zero and to 0 otherwise, then loads and
    /// plays the popup sound.
    /// </summary>
    public void PlayAudio()
    {
        if(GetComponent<AudioSource>().isActiveAndEnabled)
        {
	        if(Singleton<GameAudioManager>.Instance.getSoundVolume() != 0)
	            GetComponent<AudioSource>().volume = 1;
	        else
	            GetComponent<AudioSource>().volume = 0;
	        GetComponent<AudioSource>().clip = Resources.Load(GameConstants.POPUP_APPEAR_SOUND) as AudioClip;
	        GetComponent<AudioSource>().Play();
        }
    }
    public void UnloadSound()
    {
        Singleton<GameAudioManager>.Instance.coroutineCalledToUnLoadMusic(GetComponent<AudioSource>(), GetComponent<AudioSource>().clip);
    }
    /// <summary>
    /// Example: stored "&lt;date&gt;_3" with the server one calendar day later gives slot 4. The
    /// same day makes the user ineligible, and any other gap restarts at 0. A stored index of 6
    /// plus one day reaches 7, which wraps to 0. A blank or one-character string means a first
    /// claim at slot 0.
    /// </summary>
    private void checkEligibility_GetDay(out int dayIndexForPrize, out int dayIndexForLastPrize, out bool eligible)
    {

        // disable the bag placeholder to blind the last bag , when the Daily Rward is active.
        Singleton<UIManager>.Instance.homeScreenDisplayManager.mZone.bagSlotContainer.mObj.SetActive(false);
        string lastDailyLockerClaimData = Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserStats.lastDailyLockerClaim;
        string dateData = string.Empty;
        int index = -1;
        eligible = true;
        dayIndexForLastPrize = index;

        // Trimmed length above 1 is treated as an existing claim record.
        if (lastDailyLockerClaimData.Trim().Length > 1)
        {
            dateData = lastDailyLockerClaimData.Substring(0, lastDailyLockerClaimData.IndexOf(DateDayDividerSymbol));
            // When parsing fails, TryParse leaves index at 0.
            if (int.TryParse(lastDailyLockerClaimData.Substring(lastDailyLockerClaimData.IndexOf(DateDayDividerSymbol) + 1), out index)) ;
            dayIndexForLastPrize = index;

            DateTime preDay = Convert.ToDateTime(dateData);
            DateTime tomorrowDay = Convert.ToDateTime(Singleton<DashboardManager>.Instance.dashboardInfo.ServerTime);
            // Comparing .Date values counts calendar days, so two times only minutes apart across
            // midnight count as 1.
            int dayDifference = (tomorrowDay.Date - preDay.Date).Days;

            if (dayDifference == 1)
            {
                index++;
            }
            else if (dayDifference == 0)
            {
                eligible = false;
            }
            else
                index = 0;

            if (index >= maxDayBeforeRebound)
                index = 0;
            dayIndexForPrize = index;

        }
        else
        {
            dayIndexForPrize = 0;
        }
        // Eligibility alone activates the panel. Ineligibility leaves hiding the panel to the
        // caller.
        if (eligible)
            this.gameObject.SetActive(true);
    }
    /// <summary>
    /// Gives each slot its position, its prize data and today's index so it can draw itself.
    /// </summary>
    private void updateValues(int dayIndexForPrize)
    {
        if (myZone.sevenDayObjects == null)
            return;
        for (int i = 0; i < myZone.sevenDayObjects.Length; i++)
        {
            myZone.sevenDayObjects[i].GetComponent<SevenDayPrefab>().showValues(i, Singleton<ItemsDataManager>.Instance.sevenDayRetentionDataClass.returnSevenDayRetentionData(i), dayIndexForPrize);
        }
    }
    /// <summary>
    /// Sets SDR_InAction and then animates. When a streak broke mid-week (today is 0 and the last
    /// index was 1 to 5), slots 0 to last are first marked done, then flipped back to off after 0.8
    /// s. Otherwise each slot before today flips to done. Finally today's slot gets its sprite, its
    /// size and click handlers.
    /// </summary>
    IEnumerator showPrize(int dayIndexForPrize, int dayIndexForLastPrize)
    {

        if (myZone.sevenDayObjects == null)
            yield break;

        Singleton<TournamentRewardManager>.Instance.SDR_InAction = true;
        // A last index of 6 is excluded because that is a completed week, so the normal path runs
        // and flips nothing when today is 0.
        if (dayIndexForPrize == 0 && dayIndexForLastPrize > 0 && dayIndexForLastPrize != 6)
        {
            for (int i = dayIndexForLastPrize; i >= 0; i--)
            {
                myZone.sevenDayObjects[i].GetComponent<Image>().sprite = myZone.weekDayDone;
                myZone.sevenDayObjects[i].GetComponent<SevenDayPrefab>().hideValues();
            }
            yield return new WaitForSeconds(.8f);
            for (int i = dayIndexForLastPrize; i >= 0; i--)
            {
                Transform tr = myZone.sevenDayObjects[i].GetComponent<Transform>();
                // A flip rotates the slot until it is edge-on and swaps its look there, then
                // rotates it back. With steps of 20 it stops at 100, then 25-degree steps bring it
                // back to 0.
                while (tr.localEulerAngles.y < 89)
                {
                    tr.localEulerAngles += new Vector3(0, 20.0f, 0);
                    yield return new WaitForEndOfFrame();
                }
                myZone.sevenDayObjects[i].GetComponent<Image>().sprite = myZone.weekDayOff;
                myZone.sevenDayObjects[i].GetComponent<SevenDayPrefab>().mshowValues();

                while (tr.localEulerAngles.y > 1)
                {
                    tr.localEulerAngles -= new Vector3(0, 25.0f, 0);
                    yield return new WaitForEndOfFrame();
                }
            }
        }
        else
        {
            for (int i = 0; i < dayIndexForPrize; i++)
            {
                Transform tr = myZone.sevenDayObjects[i].GetComponent<Transform>();
                while (tr.localEulerAngles.y < 89)
                {
                    tr.localEulerAngles += new Vector3(0, 10.0f, 0);
                    yield return new WaitForEndOfFrame();
                }
                myZone.sevenDayObjects[i].GetComponent<Image>().sprite = myZone.weekDayDone;
                myZone.sevenDayObjects[i].GetComponent<SevenDayPrefab>().hideValues();

                while (tr.localEulerAngles.y > 1)
                {
                    tr.localEulerAngles -= new Vector3(0, 15.0f, 0);
                    yield return new WaitForEndOfFrame();
                }
            }

        }
        yield return new WaitForEndOfFrame();
        // Index 6 is the final slot and uses the weekend sprite.
        if (dayIndexForPrize < 6)
        {
            myZone.sevenDayObjects[dayIndexForPrize].GetComponent<Button>().interactable = true;
            myZone.sevenDayObjects[dayIndexForPrize].GetComponent<Image>().sprite = myZone.weekDayOn;
            // Sprite extents are half-sizes in world units, so multiplying by 200 sizes the slot
            // at 100 UI units per world unit.
            myZone.sevenDayObjects[dayIndexForPrize].GetComponent<RectTransform>().sizeDelta = new Vector2(myZone.weekDayOn.bounds.extents.x * 200f, myZone.weekDayOn.bounds.extents.y * 200);
        }
        else
        {
            myZone.sevenDayObjects[dayIndexForPrize].GetComponent<Button>().interactable = true;
            myZone.sevenDayObjects[dayIndexForPrize].GetComponent<Image>().sprite = myZone.weekendOn;
            myZone.sevenDayObjects[dayIndexForPrize].GetComponent<RectTransform>().sizeDelta = new Vector2(myZone.weekendOn.bounds.extents.x * 200f, myZone.weekendOn.bounds.extents.y * 200);
        }

        // Both handlers disable both controls and clear all listeners, so a claim can start only
        // once.
        myZone.sevenDayObjects[dayIndexForPrize].GetComponent<Button>().onClick.AddListener(() => {
            myZone.sevenDayObjects[dayIndexForPrize].GetComponent<Button>().interactable = false;
            myZone.ClaimButton.interactable = false;
            StartCoroutine(onClickEvent(dayIndexForPrize));
            myZone.sevenDayObjects[dayIndexForPrize].GetComponent<Button>().onClick.RemoveAllListeners();
            myZone.ClaimButton.onClick.RemoveAllListeners();
        });
        myZone.ClaimButton.onClick.AddListener(() => {
            myZone.ClaimButton.GetComponent<TweenScale>().enabled = false;
            myZone.ClaimButton.interactable = false;
            myZone.sevenDayObjects[dayIndexForPrize].GetComponent<Button>().interactable = false;
            StartCoroutine(onClickEvent(dayIndexForPrize));
            myZone.sevenDayObjects[dayIndexForPrize].GetComponent<Button>().onClick.RemoveAllListeners();
            myZone.ClaimButton.onClick.RemoveAllListeners();
        });
        yield return 0;
    }
    /// <summary>
    /// For coins or diamonds, currency is added in the effect's first-hit callback rather than at
    /// once, and the coroutine waits for the fly time. For bags, ClaimBag_Now yields on its first
    /// line, so the claim string and the push notification below are set before the bag path
    /// destroys the panel.
    /// </summary>
    IEnumerator onClickEvent(int dayIndexForPrize)
    {

        SevenDayPrizeInfo prizeInfo = Singleton<ItemsDataManager>.Instance.sevenDayRetentionDataClass.returnSevenDayRetentionData(dayIndexForPrize);
        if (prizeInfo.itemType == ShopItemType.CREDS || prizeInfo.itemType == ShopItemType.DIAMONDS)
        {
            GameObject go = null;
            EffectManager effectManager = null;
            if (prizeInfo.itemType == ShopItemType.CREDS)
            {
                go = (GameObject)Instantiate(myZone.credFly);
                effectManager = go.GetComponentInChildren<EffectManager>();
                effectManager.transform.position = myZone.sevenDayObjects[dayIndexForPrize].GetComponent<SevenDayPrefab>().Icon.transform.position;
                effectManager.firstHitCallBack = () =>
                {
                    Singleton<CurrencyManager>.Instance.addCurrency(CurrencySourceType.DAILYBONUS, CurrencyType.SOFT, prizeInfo.amount, true);
                };
                effectManager.target.position = Camera.main.ScreenToWorldPoint(Camera.main.WorldToScreenPoint(Singleton<UIManager>.Instance.gameUIManager.mZone.topPanel.CredImage.transform.position));
            }
            else if (prizeInfo.itemType == ShopItemType.DIAMONDS)
            {
                go = (GameObject)Instantiate(myZone.diamondFly);
                effectManager = go.GetComponentInChildren<EffectManager>();
                effectManager.transform.position = myZone.sevenDayObjects[dayIndexForPrize].GetComponent<SevenDayPrefab>().Icon.transform.position;
                effectManager.target.position = Camera.main.ScreenToWorldPoint(Camera.main.WorldToScreenPoint(Singleton<UIManager>.Instance.gameUIManager.mZone.topPanel.DiamondImage.transform.position));
                effectManager.firstHitCallBack = () =>
                {

                    Singleton<CurrencyManager>.Instance.addCurrency(CurrencySourceType.DAILYBONUS, CurrencyType.HARD, prizeInfo.amount, true);
                };
            }
            effectManager.playEffect(claimCredSFX.SDR);
            // Invoke finds playCredTransferClip by name.
            Invoke("playCredTransferClip", 0.9f);
            yield return new WaitForSeconds(effectManager.timeToReachTarget);

        }

        if (prizeInfo.itemType == ShopItemType.BAGS)
        {
            Singleton<BagManager>.Instance.saveBagInBackend(prizeInfo.bagType.ToString(), 1);
            StartCoroutine(ClaimBag_Now(prizeInfo.bagType, dayIndexForPrize));
        }
        else if (prizeInfo.itemType == ShopItemType.CREDS)
        {
            yield return new WaitForSeconds(.92f);
            myZone.exitAnimator.enabled = true;
            Singleton<UIManager>.Instance.homeScreenDisplayManager.mZone.bagSlotContainer.mObj.SetActive(true);
            yield return new WaitForSeconds(1.5f);
            this.gameObject.SetActive(false);
        }
        else if (prizeInfo.itemType == ShopItemType.DIAMONDS)
        {
            yield return new WaitForSeconds(.92f);
            myZone.exitAnimator.enabled = true;
            Singleton<UIManager>.Instance.homeScreenDisplayManager.mZone.bagSlotContainer.mObj.SetActive(true);
            yield return new WaitForSeconds(1.5f);
            this.gameObject.SetActive(false);
        }

        // Writes the same "<serverTime>_<index>" format that checkEligibility_GetDay parses.
        Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserStats.lastDailyLockerClaim = Singleton<DashboardManager>.Instance.dashboardInfo.ServerTime + DateDayDividerSymbol + dayIndexForPrize;
        Singleton<TournamentRewardManager>.Instance.SDR_InAction = false;
        DateTime serverTime = Convert.ToDateTime(Singleton<DashboardManager>.Instance.dashboardInfo.ServerTime);
        // Seconds until the server's midnight. For example, 18:30:00 gives 86400 - 66600 = 19800.
        int timeLeft = 86400 - ((serverTime.Hour * 3600) + (serverTime.Minute * 60) + serverTime.Second);
        Debug.Log("timeLeft: " + timeLeft + " : " + serverTime.ToString());
        string msg = string.Empty;
        // Index is 0-based and the message names the next day, so claiming index 0 says DAY 2.
        // Index 6 gives 8, which wraps to DAY 1.
        int collectableDayIndex = dayIndexForPrize + 2;
        if (collectableDayIndex > 7)
        {
            collectableDayIndex = 1;
        }
        if (Singleton<FacebookManager>.Instance.IsFBLoggedIn())
        {
            msg = "Hey " + Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.fbProfileData.firstname + ", Keep your DAILY streak alive. Collect your DAY " + collectableDayIndex + " reward NOW!";
        }
        else
        {
            msg = "Keep your DAILY streak alive. Collect your DAY " + collectableDayIndex + " reward NOW!";
        }
        Singleton<LocalPushNotification>.Instance.sendLocalPushNotification(msg, timeLeft, 1100, "LOCAL_DAILY_BONUS");
        yield return 0;
    }
    /// <summary>
    /// Waits one frame, shows the bag container again, claims the bag through the shop, starts the
    /// exit animation and destroys the panel.
    /// </summary>
    IEnumerator ClaimBag_Now(RewardBagType bag, int dayIndexForPrize)
    {
        yield return new WaitForEndOfFrame();

        Singleton<UIManager>.Instance.homeScreenDisplayManager.mZone.bagSlotContainer.mObj.SetActive(true);
        Singleton<UIManager>.Instance.gameUIManager.shopManager.claimBag(bag.ToString());
        myZone.exitAnimator.enabled = true;
        Destroy(gameObject);
        yield return new WaitForSeconds(1.5f);
        this.gameObject.SetActive(false);
        Singleton<BagManager>.Instance.saveBagInBackend(bag.ToString(), 1);
    }
    /// <summary>
    /// Unregisters from the player's no-rotate list and unloads the background sprite asset.
    /// </summary>
    void OnDestroy()
    {
        BManager<ChallengeManager>.Instance.teamManager.mZone.playersTeam1[0].GetComponent<PlayerTransformController>().playerNoRotateScreens.Remove(this.gameObject);
        if (myZone != null && myZone.BG != null)
            Resources.UnloadAsset(myZone.BG.sprite);
    }
    void OnDisable()
    {
        BManager<ChallengeManager>.Instance.teamManager.mZone.playersTeam1[0].GetComponent<PlayerTransformController>().playerNoRotateScreens.Remove(this.gameObject);
    }
    void playCredTransferClip()
    {
        Singleton<GameAudioManager>.Instance.playCredTransferSound(Resources.Load(GameConstants.CRED_TRANSFER_SOUND) as AudioClip);
    }
}
