/*
 * Shows one of last week's tournament reward popups and pays out its reward. ShowValues picks the
 * prize for the player's reward type and rank from tournament data held by UIManager, fills the
 * popup, and wires its claim and close buttons. Claiming runs ClaimBag_Now. For bags it opens them
 * one at a time, waiting on a flag that OnCardClaimFinish sets; before that, the popup registers
 * itself as an IShopCard listener. For currency it plays an effect and a count-down. Closing runs
 * ClaimBag_Later, which stores the bags or adds the currency at once. Both paths end in
 * HouseCleaning, which unregisters the listener, deletes the reward on the dashboard, updates the
 * TournamentRewardManager counters and destroys the popup.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;
using Seltalio.Showerhead.Controller;
using com.quavovel.util;
using com.quavovel.bball.util;
using com.quavovel.bball.manager;
using com.quavovel.bball.tournament;
using com.quavovel.bball.api;
using System.Globalization;
using com.quavovel.bball.traits;
using com.quavovel.bball.data;
using System;

/// <summary>
/// RequireComponent guarantees the zone component that mZone reads, and every UI reference here
/// goes through that zone.
/// </summary>
[RequireComponent(typeof(TournamentRewardPrefabZone))]
public class TournamentRewardPrefabManager : MonoBehaviour, IShopCard
{
    public float BlurCamDepth = 4.2f;
    public float BlurCamDepthDuringPopUp = 2f;
    /// <summary>
    /// Polled by the bag loop in ClaimBag_Now. It is reset to false before each bag is claimed and
    /// set to true from OnCardClaimFinish.
    /// </summary>
    private bool allCardClaimed_FromThisBag;
    private GameObject credBtn;
    private GameObject credBoostEffct;

    /// <summary>
    /// Popup shown again by HouseCleaning when this one closes. When it is null and the prize is
    /// currency, the top zone is re-enabled instead.
    /// </summary>
    [HideInInspector]
    public GameObject linkedPopup;

    /// <summary>
    /// Facebook login prompt created by FbShare; both of its buttons destroy it.
    /// </summary>
    private GameObject facebookLoginPopup;
    private TournamentRewardPrefabZone _mzone;
    /// <summary>
    /// Fetches the required zone component on first access and caches it.
    /// </summary>
    private TournamentRewardPrefabZone mZone
    {
        get
        {

            if (_mzone == null)
            {
                _mzone = GetComponent<TournamentRewardPrefabZone>();
            }
            return _mzone;
        }
    }

    /// <summary>
    /// For bag prizes, the number of bags still to open, lowered by one on each later claim in
    /// OnCardClaimFinish. For currency prizes, the amount to pay out. ShowValues overwrites the
    /// initial value.
    /// </summary>
    private int mBagCount = 90;
    /// <summary>
    /// Bag type being opened, stored by ClaimBag_Now so that OnCardClaimFinish can restart the
    /// claim with the same bag.
    /// </summary>
    private com.quavovel.bball.util.RewardBagType mBag;
    /// <summary>
    /// Original bag count, kept to number the claim button: the label index is totalBagCount -
    /// mBagCount + 2.
    /// </summary>
    private int totalBagCount = 1;
    /// <summary>
    /// Reward type string from ShowValues. It selects the special threePC claim path and names the
    /// reward deleted in HouseCleaning.
    /// </summary>
    private string tournamentType;
    /// <summary>
    /// Prize kind of the running claim, handed to HouseCleaning when the last bag finishes.
    /// </summary>
    private com.quavovel.bball.util.ShopItemType mPrizeItem;

    /// <summary>
    /// Sound is either full or muted: any nonzero game volume sets the source to 1 and zero sets it
    /// to 0. The popup clip is then loaded from Resources and played.
    /// </summary>
    public void PlayAudio()
    {
        if (Singleton<GameAudioManager>.Instance.getSoundVolume() != 0)
        {
            GetComponent<AudioSource>().volume = 1;
        }
        else
        {
            GetComponent<AudioSource>().volume = 0;

        }
        GetComponent<AudioSource>().clip = Resources.Load(GameConstants.POPUP_APPEAR_SOUND) as AudioClip;
        GetComponent<AudioSource>().Play();
    }
    /// <summary>
    /// Hands the audio source and its current clip to GameAudioManager to unload.
    /// </summary>
    public void UnloadSound()
    {
        Singleton<GameAudioManager>.Instance.coroutineCalledToUnLoadMusic(GetComponent<AudioSource>(), GetComponent<AudioSource>().clip);
    }
    /// <summary>
    /// Hides the bottom zone's particle object whenever this popup becomes active.
    /// </summary>
    private void OnEnable()
    {
        BottomZone bottomZone = Singleton<UIManager>.Instance.gameUIManager.mZone.bZone;
        if (bottomZone.particleObj != null)
        {
            bottomZone.particleObj.SetActive(false);
        }
    }
    //------------- Tournament Reward ---------------
    public void ShowValues(LastWeekStandings lastWeekReward)
    {


        // Fills the popup from last week's standing. rank stays 0 if userRank is not a number, and
        // index maps winGroup "first" to "fourth" onto 0 to 3. Each reward type reads its own
        // TournamentTypeInfo slot (school 0, conference 1, season 2, championship 3, threePC 4).
        // Its container is shown 0.1 s later through Invoke by method name, so renaming those
        // methods breaks the call. An empty or unmatched reward type leaves myPrize as a fresh
        // Prize.
        string rewardType = lastWeekReward.rewardType;
        int rank = 0;
        int.TryParse(lastWeekReward.userRank, out rank);
        int index = getIndexAccordingToPercentage(lastWeekReward.winGroup);
        TournamentTypeInfo tournameTypeInfo = null;
        Prize myPrize = new Prize();
        if (!string.IsNullOrEmpty(rewardType))
        {
            switch (rewardType)
            {
                case "school":
                    {
                        Invoke("showTournamentRewardData", 0.1f);
                        tournameTypeInfo = Singleton<UIManager>.Instance.getTournamentItemsData<TournamentTypeInfo>(com.quavovel.bball.util.tournamentDataRetType.tournamentTypeInfo, 0);

                        // When the prize table is percentile based, the prize is picked by win
                        // group rather than rank: winGroup "second" selects prize[1], and the text
                        // shows that prize's maxRange as the top percentage. Otherwise the rank is
                        // matched against each prize's range.
                        if (tournameTypeInfo.prize[0].PositionRangeType == RangeType.CUMULATIVEPERCENTILE)
                        {
                            myPrize = tournameTypeInfo.prize[index];
                            mZone.desctiption.text = "CONGRATULATIONS, YOU ARE IN TOP " + myPrize.maxRange + "% !";
                        }
                        else
                        {
                            myPrize = tournameTypeInfo.prize[getRankIndex(tournameTypeInfo.prize, rank)];
                            mZone.desctiption.text = "CONGRATULATIONS, YOU PLACED #" + lastWeekReward.userRank + " !";
                        }
                        mZone.tournaName.text = GameConstants.SCHOOL;
                        mZone.tournamentTypeImage.sprite = mZone.SchoolMedal;
                    }
                    break;
                case "season":
                    {
                        Invoke("showTournamentRewardData", 0.1f);
                        tournameTypeInfo = Singleton<UIManager>.Instance.getTournamentItemsData<TournamentTypeInfo>(com.quavovel.bball.util.tournamentDataRetType.tournamentTypeInfo, 2);

                        if (tournameTypeInfo.prize[0].PositionRangeType == RangeType.CUMULATIVEPERCENTILE)
                        {
                            myPrize = tournameTypeInfo.prize[index];
                            mZone.desctiption.text = "CONGRATULATIONS, YOU ARE IN TOP " + myPrize.maxRange + "% !";
                        }
                        else
                        {
                            myPrize = tournameTypeInfo.prize[getRankIndex(tournameTypeInfo.prize, rank)];
                            mZone.desctiption.text = "CONGRATULATIONS, YOU PLACED #" + lastWeekReward.userRank + " !";
                        }
                        mZone.tournaName.text = GameConstants.SEASON;
                        mZone.tournamentTypeImage.sprite = mZone.SeasonMedal;
                    }
                    break;
                case "conference":
                    {
                        Invoke("showTournamentRewardData", 0.1f);
                        tournameTypeInfo = Singleton<UIManager>.Instance.getTournamentItemsData<TournamentTypeInfo>(com.quavovel.bball.util.tournamentDataRetType.tournamentTypeInfo, 1);
                        if (tournameTypeInfo.prize[0].PositionRangeType == RangeType.CUMULATIVEPERCENTILE)
                        {
                            myPrize = tournameTypeInfo.prize[index];
                            mZone.desctiption.text = "CONGRATULATIONS, YOU ARE IN TOP " + myPrize.maxRange + "% !";
                        }
                        else
                        {
                            myPrize = tournameTypeInfo.prize[getRankIndex(tournameTypeInfo.prize, rank)];
                            mZone.desctiption.text = "CONGRATULATIONS, YOU PLACED #" + lastWeekReward.userRank + " !";
                        }
                        // The conference case shows the WORLD title and the championship medal.
                        mZone.tournaName.text = GameConstants.WORLD;
                        mZone.tournamentTypeImage.sprite = mZone.ChampionshipMedal;
                    }
                    break;
                case "championship":
                    {
                        Invoke("showTournamentRewardData", 0.1f);
                        tournameTypeInfo = Singleton<UIManager>.Instance.getTournamentItemsData<TournamentTypeInfo>(com.quavovel.bball.util.tournamentDataRetType.tournamentTypeInfo, 3);

                        if (tournameTypeInfo.prize[0].PositionRangeType == RangeType.CUMULATIVEPERCENTILE)
                        {
                            myPrize = tournameTypeInfo.prize[index];
                            mZone.desctiption.text = "CONGRATULATIONS, YOU ARE IN TOP " + myPrize.maxRange + "% !";
                        }
                        else
                        {
                            myPrize = tournameTypeInfo.prize[getRankIndex(tournameTypeInfo.prize, rank)];
                            mZone.desctiption.text = "CONGRATULATIONS, YOU PLACED #" + lastWeekReward.userRank + " !";
                            // The championship-win achievement goes to every achievement
                            // controller, but only on the rank path and only when userRank is
                            // exactly "1".
                            if (lastWeekReward.userRank == "1")
                            {
                                Singleton<AllListeners>.Instance.achievementController.ForEach(x => x.handleTournamentAchievements(InGameAchievements.WinChamoinship));
                            }
                        }

                        mZone.tournaName.text = GameConstants.CHAMPIONSHIP;
                        mZone.tournamentTypeImage.sprite = mZone.ChampionshipMedal;
                    }
                    break;
                case "m2g":
                    {
                        // M2G reads its own data set, always picks by rank, and shows the M2G
                        // popup instead of the tournament container.
                        tournameTypeInfo = Singleton<UIManager>.Instance.getTournamentItemsData<TournamentTypeInfo>(com.quavovel.bball.util.tournamentDataRetType.tournamentTypeInfoM2G, 1);
                        Invoke("showM2gRewardData", 0.1f);
                        myPrize = tournameTypeInfo.prize[getRankIndex(tournameTypeInfo.prize, rank)];
                        mZone.m2GRewardPopUp.Rank.text = "#" + lastWeekReward.userRank;


                    }
                    break;
                case "division":
                    {
                        Invoke("showTournamentRewardData", 0.1f);
                        // Division prizes come from the league whose nameFromServer equals
                        // winGroup, or league 0 if none does. userRank must be a number starting
                        // at 1, so rank 3 picks prize[2].
                        LeagueInfo[] leagueWholeInfo = Singleton<UIManager>.Instance.getTournamentItemsData<LeagueInfo[]>(com.quavovel.bball.util.tournamentDataRetType.tournamentLeagueWholeData, 0);
                        int leaguetInfoIndex = getLeagueIndex(leagueWholeInfo, lastWeekReward.winGroup);
                        myPrize = leagueWholeInfo[leaguetInfoIndex].prize[int.Parse(lastWeekReward.userRank) - 1];
                        mZone.tournaName.text = leagueWholeInfo[leaguetInfoIndex].name;
                        mZone.tournamentTypeImage.sprite = mZone.ChampionshipMedal;
                        mZone.desctiption.text = "CONGRATULATIONS! YOU WERE PLACED #" + lastWeekReward.userRank + " !";
                    }
                    break;
                case "threePC":
                    {
                        Invoke("showTournamentRewardData", 0.1f);
                        tournameTypeInfo = Singleton<UIManager>.Instance.getTournamentItemsData<TournamentTypeInfo>(com.quavovel.bball.util.tournamentDataRetType.tournamentTypeInfo, 4);
                        mZone.tournaName.text = GameConstants.THREEPC;
                        // Ranks outside every range map to the last prize, and the check below
                        // also caps the index at the last prize.
                        int nRankIndex = getRankIndex(tournameTypeInfo.prize, rank);
						Debug.LogError("................Rank index:" + nRankIndex + " prize length:" + tournameTypeInfo.prize.Length);
                        if(nRankIndex < tournameTypeInfo.prize.Length-1)
                            myPrize = tournameTypeInfo.prize[nRankIndex];
                        else
                            myPrize = tournameTypeInfo.prize[tournameTypeInfo.prize.Length - 1];
                        mZone.tournamentTypeImage.sprite = mZone.ChampionshipMedal;
                        mZone.desctiption.text = "CONGRATULATIONS, YOU PLACED #" + lastWeekReward.userRank + " !";
                       
                        

                    }
                    break;
            }

        }
        tournamentType = rewardType;

        if (myPrize.prizeItem == ShopItemType.BAGS)
        {

            // A bagName of "Gold Bag" with count 3 gives "3x GOLD BAGS"; the plural S is added
            // only when the count is above 1.
            mZone.bagName_N_Count.text = myPrize.bagCount + "x " + myPrize.bagName.ToUpper() + (myPrize.bagCount <= 1 ? string.Empty : "S");
            // For threePC the bag picture depends on rank alone: rank 1 gives MVPNewBag, 2
            // PlatinumBag, 3 GoldBag and any other SilverBag. The choice is also saved in
            // PlayerPrefs under SPECIALBAG_3PC_BAGIMAGE. Other reward types show the prize's
            // winBag.
            if (tournamentType.CompareTo("threePC") == 0)
            {
                RewardBagType tourRewardBag = com.quavovel.bball.util.RewardBagType.SilverBag;
                
                if (rank == 1)
                    tourRewardBag = RewardBagType.MVPNewBag;
                else if (rank == 2)
                    tourRewardBag = RewardBagType.PlatinumBag;
                else if (rank == 3)
                    tourRewardBag = RewardBagType.GoldBag;
                PlayerPrefs.SetString("SPECIALBAG_3PC_BAGIMAGE", tourRewardBag.ToString());
                mZone.BagImage.sprite = Singleton<UIManager>.Instance.gameUIManager.shopManager.sZone.bagsImages.BaseImages[Singleton<BagManager>.Instance.bagIndexFromString(tourRewardBag.ToString())];
            }
            else
                mZone.BagImage.sprite = Singleton<UIManager>.Instance.gameUIManager.shopManager.sZone.bagsImages.BaseImages[Singleton<BagManager>.Instance.bagIndexFromString(myPrize.winBag.ToString())];

            mZone.m2GRewardPopUp.bagName_N_Count.text = myPrize.bagCount + "x " + myPrize.bagName.ToUpper() + (myPrize.bagCount <= 1 ? string.Empty : "S");
            // The M2G popup always shows the winBag picture, whatever the reward type.
            mZone.m2GRewardPopUp.BagImage.sprite = Singleton<UIManager>.Instance.gameUIManager.shopManager.sZone.bagsImages.BaseImages[Singleton<BagManager>.Instance.bagIndexFromString(myPrize.winBag.ToString())];

            OnReceivingSingleRewardType(myPrize);

            // A prize with more than one bag starts with the button reading "CLAIM BAG 1".
            mBagCount = myPrize.bagCount;
            totalBagCount = myPrize.bagCount;
            if (mBagCount != 1)
            {
                mZone.ClaimButton.GetComponentInChildren<Text>().text = "CLAIM BAG 1";
            }
        }
        else if (myPrize.prizeItem == ShopItemType.CREDS)
        {
            OnReceivingSingleRewardType(myPrize);
            mZone.CredImage.sprite = mZone.CredSprite;
            mZone.m2GRewardPopUp.CredImage.sprite = mZone.CredSprite;
            // For currency prizes mBagCount carries the amount, which the claim handlers pass on
            // as itemCount.
            mBagCount = myPrize.currencyCount;
        }
        else if (myPrize.prizeItem == ShopItemType.DIAMONDS)
        {
            OnReceivingSingleRewardType(myPrize);
            mZone.CredImage.sprite = mZone.DiamondSprite;
            mZone.m2GRewardPopUp.CredImage.sprite = mZone.DiamondSprite;
            mBagCount = myPrize.currencyCount;
        }

        // Claim now. For threePC, the rewards for the parsed win group and rank are loaded into
        // the special bag first. The popup then registers as an IShopCard listener and locks all
        // three buttons. It drops the claim and close listeners so a second click cannot start
        // another claim. The arena index is the prize's arena when its inclusion flag is set, else
        // -1.
        mZone.ClaimButton.onClick.AddListener(() =>
        {
            if (tournamentType.CompareTo("threePC") == 0)
            {
                int winGroup = int.Parse(lastWeekReward.winGroup);
                com.quavovel.bball.tournament.ThreePCRewardContent rewardContent = Singleton<com.quavovel.bball.tournament.TournamentRewardManager>.Instance.get3PCRewards(winGroup, rank);
                Singleton<BagManager>.Instance.FillPrizesInSpecialBag(rewardContent.commonCard, rewardContent.rareCard, rewardContent.epicCard, rewardContent.cred);
            }
            ((BButton)mZone.ClaimButton.GetComponent<BButton>()).enabled = false;
            Singleton<AllListeners>.Instance.Add<IShopCard>(Singleton<AllListeners>.Instance.shopCardListener, this);

            mZone.ClaimButton.interactable = false;
            mZone.fbShare.interactable = false;
            mZone.closeButton.interactable = false;
            mZone.ClaimButton.onClick.RemoveAllListeners();
            mZone.closeButton.onClick.RemoveAllListeners();
            StartCoroutine(ClaimBag_Now(myPrize.winBag, mBagCount, myPrize.prizeItem, false, (myPrize.arenaInclusion.include == true) ? myPrize.arenaInclusion.arena : -1));

        });
        // Claim later: pays out without animation, then drops both listeners.
        mZone.closeButton.onClick.AddListener(() =>
        {
            ClaimBag_Later(myPrize.winBag, mBagCount, myPrize.prizeItem, false);
            mZone.ClaimButton.onClick.RemoveAllListeners();
            mZone.closeButton.onClick.RemoveAllListeners();
        });
        // M2G claim: the same locking as the main claim, but the currency source is the M2G
        // leaderboard and no arena index is passed.
        mZone.m2GRewardPopUp.ClaimButton.onClick.AddListener(() =>
        {
            mZone.m2GRewardPopUp.ClaimButton.onClick.RemoveAllListeners();
            ((BButton)mZone.ClaimButton.GetComponent<BButton>()).enabled = false;
            Singleton<AllListeners>.Instance.Add<IShopCard>(Singleton<AllListeners>.Instance.shopCardListener, this);
            mZone.ClaimButton.interactable = false;
            mZone.fbShare.interactable = false;
            mZone.closeButton.interactable = false;
            mZone.ClaimButton.onClick.RemoveAllListeners();
            mZone.closeButton.onClick.RemoveAllListeners();
            StartCoroutine(ClaimBag_Now(myPrize.winBag, mBagCount, myPrize.prizeItem, true));

        });
        mZone.m2GRewardPopUp.closeButton.onClick.AddListener(() =>
        {
            ClaimBag_Later(myPrize.winBag, mBagCount, myPrize.prizeItem, true);
            mZone.ClaimButton.onClick.RemoveAllListeners();
            mZone.closeButton.onClick.RemoveAllListeners();
        });
        // Share buttons on both popups are hidden while no Facebook session is logged in.
        if (!Singleton<FacebookManager>.Instance.IsFBLoggedIn())
        {
            mZone.fbShare.SetActive(false);
            mZone.m2GRewardPopUp.fbShare.SetActive(false);
        }
    }
    /// <summary>
    /// Called 0.1 s after ShowValues via Invoke; it hides the other containers before showing the
    /// tournament one.
    /// </summary>
    private void showTournamentRewardData()
    {
        mZone.disableContainer();
        mZone.TournamentContainer.SetActive(true);
    }
    /// <summary>
    /// M2G counterpart of showTournamentRewardData, also reached through Invoke.
    /// </summary>
    private void showM2gRewardData()
    {
        mZone.disableContainer();
        mZone.m2GRewardPopUp.mObj.SetActive(true);
    }
    /// <summary>
    /// Prepares the popup for one prize. It hides the home UI through setupBGEnv(true) and shows
    /// either the bag or the currency visuals on both popups. It then resets the RectTransform to
    /// stretch with a 200-unit top inset, unit scale and z of 0.
    /// </summary>
    void OnReceivingSingleRewardType(Prize prize)
    {
        setupBGEnv(true);

        bool activeBag = (prize.prizeItem == ShopItemType.BAGS) ? true : false;
        mZone.BagImage.SetActive(activeBag);
        mZone.BagGlow.SetActive(activeBag);
        mZone.m2GRewardPopUp.BagImage.SetActive(activeBag);
        mZone.bagName_N_Count.SetActive(activeBag);
        mZone.m2GRewardPopUp.bagName_N_Count.SetActive(activeBag);
        mZone.CredImage.SetActive(!activeBag);
        mZone.m2GRewardPopUp.CredImage.SetActive(!activeBag);
        mZone.CredCount.SetActive(!activeBag);
        mZone.m2GRewardPopUp.CredCount.SetActive(!activeBag);

        GetComponent<RectTransform>().offsetMax = new Vector2(0, -200);
        GetComponent<RectTransform>().offsetMin = new Vector2(0, 0);
        GetComponent<RectTransform>().localScale = Vector3.one;
        Vector3 recTemp = GetComponent<RectTransform>().localPosition;
        recTemp.z = 0;
        GetComponent<RectTransform>().localPosition = recTemp;
        GetComponent<RectTransform>().localRotation = new Quaternion(0, 0, 0, 0);
        // The "#,#" format with invariant culture adds group separators, so 12500 becomes
        // "12,500"; a zero count formats as an empty string.
        string count = prize.currencyCount.ToString("#,#", CultureInfo.InvariantCulture);
        // The main label gets a sign and unit, as in "+12,500 CRED", while the M2G label gets the
        // bare number.
        if (prize.prizeItem == ShopItemType.CREDS)
        {
            mZone.CredCount.text = "+" + count + " CRED";

        }
        else if (prize.prizeItem == ShopItemType.DIAMONDS)
        {
            mZone.CredCount.text = "+" + count + " DIAMOND";
        }
        else
        {
            mZone.CredCount.text = count;
        }
        mZone.m2GRewardPopUp.CredCount.text = count;
        Singleton<UIManager>.Instance.gameUIManager.EnableTopZone(false);




    }
    /// <summary>
    /// Without a Facebook login, shows a login popup under the ball detail view instead of sharing.
    /// Child 2 only closes it, and child 3 closes it and sends a login request, so the prefab must
    /// keep that child order.
    /// </summary>
    public void FbShare()
    {
        if (!Singleton<FacebookManager>.Instance.IsFBLoggedIn())
        {
            facebookLoginPopup = Instantiate(mZone.facebookLoginPopUpRef);
            facebookLoginPopup.SetActive(true);
            facebookLoginPopup.transform.SetParent(Singleton<UIManager>.Instance.uiStashBallManager.mZone.ballDetailPopUpView, false);
            facebookLoginPopup.transform.GetChild(2).GetComponent<Button>().onClick.AddListener(() => Destroy(facebookLoginPopup));
            facebookLoginPopup.transform.GetChild(3).GetComponent<Button>().onClick.AddListener(() =>
            {
                Destroy(facebookLoginPopup);
                Singleton<com.quavovel.bball.ui.FBLoginManager>.Instance.sendfacebookLoginRequest(null,false);
            });
        }
        else
        {
            FBShareWithFriends();
        }
    }
    /// <summary>
    /// Picks the share link for the running bundle identifier among three known ones, then shares
    /// it with a fixed title, description and icon.
    /// </summary>
    private void FBShareWithFriends()
    {
        string Url = string.Empty;
        switch (Application.bundleIdentifier)
        {
            case "com.quavovel.captivate":
                Url = Singleton<ItemsDataManager>.Instance.gameUrlClass.GetUrl(gameUrlsType.rateUsCaptivate);
                break;
            case "com.quavovel.uscollegebb":
                Url = Singleton<ItemsDataManager>.Instance.gameUrlClass.GetUrl(gameUrlsType.rateUsCollegeUS);
                break;
            case "com.quavovel.collegebb":
                Url = Singleton<ItemsDataManager>.Instance.gameUrlClass.GetUrl(gameUrlsType.rateUsCollegeBb);
                break;
        }
        Singleton<FacebookManager>.Instance.ShareWithFriends(new Uri(Url), "Compete with me in the weekly tournament", "The first of its kind. The real motion basketball, your phone is the ball so actually you are shooting, not tapping.", new Uri("http://cdn.example/bBall_2K_16/resources/fbShare_Icon/App_icon.png"));
    }
    /// <summary>
    /// Pays out one claim. The first wait lets the current frame finish before any work starts. The
    /// currency source is tournament reward, or the M2G leaderboard when isM2G is true.
    /// </summary>
    IEnumerator ClaimBag_Now(RewardBagType bag, int itemCount, ShopItemType prizeItem, bool isM2G, int arenaIndex = -1)
    {
        yield return new WaitForEndOfFrame();
        mPrizeItem = prizeItem;
        com.quavovel.bball.api.CurrencySourceType cType = com.quavovel.bball.api.CurrencySourceType.TOURNAMENT_REWARD;
        if (isM2G)
        {
            cType = com.quavovel.bball.api.CurrencySourceType.M2G_LEADERBOARD_REWARD;
        }
        if (prizeItem == ShopItemType.BAGS)
        {
            // One bag is saved to the backend per run; each bag is then claimed through the shop
            // manager, and the loop waits frame by frame until the flag is set. For prizes with
            // several bags, OnCardClaimFinish stops this coroutine and starts a new run, so each
            // run opens one bag. With 3 bags the runs get counts 3, 2 and 1, and the button reads
            // CLAIM BAG 2, then 3.
            if (itemCount > 0)
            {
                Singleton<BagManager>.Instance.saveBagInBackend(bag.ToString(), 1);
                for (int count = 0; count < itemCount; count++)
                {
                    Singleton<UIManager>.Instance.gameUIManager.shopManager.claimBag(bag.ToString(), arenaIndex);
                    allCardClaimed_FromThisBag = false;
                    mBag = bag;
                    while (!allCardClaimed_FromThisBag)
                    {
                        yield return new WaitForEndOfFrame();
                    }
                }
            }
        }
        else if (prizeItem == ShopItemType.CREDS)
        {
            GameObject credAddEffect = Instantiate(mZone.CredAdditionVfx) as GameObject;
            com.quavovel.bball.VFX.EffectManager em = credAddEffect.GetComponentInChildren<com.quavovel.bball.VFX.EffectManager>();
            // Currency is added when the effect's first hit fires, not when the button is clicked.
            em.firstHitCallBack = delegate
            {
                Singleton<com.quavovel.bball.manager.CurrencyManager>.Instance.addCurrency(cType, CurrencyType.SOFT, itemCount, true, 50);
            };
            em.playEffect(claimCredSFX.ShopCred);
            string cost;
            // The shown amount is read back from the label with commas removed, using the M2G
            // label when that popup is active. Text that is not a plain number leaves credAmount
            // at 0.
            cost = removeCharacter(mZone.CredCount.text, ',');
            if (mZone.m2GRewardPopUp.mObj.activeSelf)
            {
                cost = removeCharacter(mZone.m2GRewardPopUp.CredCount.text, ',');
            }
            int credAmount;
            int.TryParse(cost, out credAmount);
            if (mZone.m2GRewardPopUp.mObj.activeSelf)
            {
                // Waits for the 90-frame count-down to end before the effect is destroyed.
                yield return StartCoroutine(showSpinningEffect(90, credAmount, mZone.m2GRewardPopUp.CredCount));
            }
            else
            {
                yield return StartCoroutine(showSpinningEffect(90, credAmount, mZone.CredCount));
            }
            Destroy(credAddEffect);

        }
        else if (prizeItem == ShopItemType.DIAMONDS)
        {
            GameObject diamondAddEffect = Instantiate(mZone.DiamondAdditionVfx) as GameObject;
            com.quavovel.bball.VFX.EffectManager em = diamondAddEffect.GetComponentInChildren<com.quavovel.bball.VFX.EffectManager>();
            // Works like the cred path but adds hard currency.
            em.firstHitCallBack = delegate
            {
                Singleton<com.quavovel.bball.manager.CurrencyManager>.Instance.addCurrency(cType, CurrencyType.HARD, itemCount, true, 50);
            };
            em.playEffect(claimCredSFX.ShopCred);
            string cost;
            cost = cost = removeCharacter(mZone.CredCount.text, ',');
            if (mZone.m2GRewardPopUp.mObj.activeSelf)
            {
                cost = removeCharacter(mZone.m2GRewardPopUp.CredCount.text, ',');
            }
            int credAmount;
            int.TryParse(cost, out credAmount);
            if (mZone.m2GRewardPopUp.mObj.activeSelf)
            {
                yield return StartCoroutine(showSpinningEffect(90, credAmount, mZone.m2GRewardPopUp.CredCount));
            }
            else
            {
                yield return StartCoroutine(showSpinningEffect(90, credAmount, mZone.CredCount));
            }
            Destroy(diamondAddEffect);

        }
        // A short pause after the payout, then the popup is torn down.
        yield return new WaitForSeconds(0.05f);
        HouseCleaning(prizeItem);

    }
    /// <summary>
    /// Builds a copy of the string without any occurrence of the given character, so "12,500"
    /// becomes "12500".
    /// </summary>
    private string removeCharacter(string stringToSearch, char charToFind)
    {
        char[] temp = stringToSearch.ToCharArray();
        string createString = string.Empty;
        for (int i = 0; i < temp.Length; i++)
        {
            if (temp[i] != charToFind)
            {
                createString = createString + temp[i];
            }
        }
        return createString;
    }
    /// <summary>
    /// Counts the label down to zero over FrameCount frames. step uses integer division: 12500 over
    /// 90 frames gives 138, so the frames run from 12,500 down to 12500 - 138*89 = 218 before the
    /// final "0". Amounts below FrameCount give a step of 0, so the label holds the start value
    /// until it jumps to "0".
    /// </summary>
    public IEnumerator showSpinningEffect(int FrameCount, int startingValue, Text TextField)
    {
        int totalFrame = FrameCount;
        int step = startingValue / FrameCount;
        while (FrameCount > 0)
        {
            TextField.text = (startingValue - (step * (totalFrame - FrameCount))).ToString("#,#", CultureInfo.InvariantCulture);
            FrameCount--;
            yield return new WaitForEndOfFrame();
        }
        TextField.text = "0";
        yield return new WaitForSeconds(0.01f);
    }
    /// <summary>
    /// Tear-down shared by both claim paths: unregisters the IShopCard listener, hides the popup,
    /// deletes the reward on the dashboard with an empty callback and lowers the queue count.
    /// </summary>
    public void HouseCleaning(ShopItemType prizeItem)
    {
        Singleton<AllListeners>.Instance.Remove<IShopCard>(Singleton<AllListeners>.Instance.shopCardListener, this);
        gameObject.SetActive(false);
        Singleton<DashboardManager>.Instance.DeleteTournamentReward(tournamentType, b =>
     {

     });
        Singleton<com.quavovel.bball.tournament.TournamentRewardManager>.Instance.DecreaseRewardInQueue();
        // Either the linked popup takes over or, for currency prizes, the top zone hidden in
        // OnReceivingSingleRewardType comes back.
        if (linkedPopup != null)
        {
            linkedPopup.SetActive(true);
        }
        else if (prizeItem == ShopItemType.CREDS || prizeItem == ShopItemType.DIAMONDS)
        {
            Singleton<UIManager>.Instance.gameUIManager.EnableTopZone(true);
        }
        // The home UI is restored through setupBGEnv(false) only when the last pending prize popup
        // closes.
        Singleton<com.quavovel.bball.tournament.TournamentRewardManager>.Instance.remainingPrizePopup -= 1;
        if (Singleton<com.quavovel.bball.tournament.TournamentRewardManager>.Instance.remainingPrizePopup <= 0)
        {
            setupBGEnv(false);
        }
        Destroy(gameObject);

    }
    /// <summary>
    /// Pays out without animation. All bags are saved to the backend in one call, then put in the
    /// stash one by one. Currency is added straight away with the matching source type.
    /// </summary>
    void ClaimBag_Later(RewardBagType bag, int itemCount, ShopItemType prizeItem, bool isM2G)
    {
        com.quavovel.bball.api.CurrencySourceType cType = com.quavovel.bball.api.CurrencySourceType.TOURNAMENT_REWARD;
        if (isM2G)
        {
            cType = com.quavovel.bball.api.CurrencySourceType.M2G_LEADERBOARD_REWARD;
        }
        if (prizeItem == ShopItemType.BAGS)
        {
            Singleton<BagManager>.Instance.saveBagInBackend(bag.ToString(), itemCount);
            for (int count = 0; count < itemCount; count++)
            {
                Singleton<BagManager>.Instance.saveBagInStash(bag.ToString(), false, 1);
            }
        }
        else if (prizeItem == ShopItemType.CREDS)
        {

            Singleton<com.quavovel.bball.manager.CurrencyManager>.Instance.addCurrency(cType, CurrencyType.SOFT, itemCount, true, 50);
        }
        else if (prizeItem == ShopItemType.DIAMONDS)
        {

            Singleton<com.quavovel.bball.manager.CurrencyManager>.Instance.addCurrency(cType, CurrencyType.HARD, itemCount, true, 50);
        }
        HouseCleaning(prizeItem);
    }
    /// <summary>
    /// Maps "first" to "fourth" onto 0 to 3; any other value, null included, gives 0.
    /// </summary>
    int getIndexAccordingToPercentage(string winGroup)
    {
        switch (winGroup)
        {
            case "first":
                return 0;
            case "second":
                return 1;
            case "third":
                return 2;
            case "fourth":
                return 3;
            default:
                return 0;
        }
    }
    /// <summary>
    /// Returns the first prize whose inclusive minRange to maxRange holds the rank, else the last
    /// index. With ranges 1-1, 2-10 and 11-100, rank 5 gives 1, and rank 0 or 500 gives 2. An empty
    /// array gives -1.
    /// </summary>
    int getRankIndex(Prize[] prize, int rank)
    {
        int defaultIndex = prize.Length - 1;
        for (int i = 0; i < prize.Length; i++)
        {
            if (rank >= prize[i].minRange && rank <= prize[i].maxRange)
            {
                defaultIndex = i;
                break;
            }
        }
        return defaultIndex;

    }
    /// <summary>
    /// Returns the first league whose nameFromServer compares equal to winGroup, else 0.
    /// </summary>
    int getLeagueIndex(LeagueInfo[] leagueData, string winGroup)
    {
        int defaultIndex = 0;
        for (int i = 0; i < leagueData.Length; i++)
        {
            if (winGroup.CompareTo(leagueData[i].nameFromServer) == 0)
            {
                defaultIndex = i;
                break;
            }
        }
        return defaultIndex;

    }
    /// <summary>
    /// With true it hides the info panel, the cred boost image and any "NewCredAvailable(Clone)"
    /// object found by name; with false it shows them again and also runs the home button action.
    /// Any exception skips the remaining steps and is ignored.
    /// </summary>
    public void setupBGEnv(bool isPopupActive)
    {
        try
        {
            GetComponent<Image>().material = null;
            Singleton<UIManager>.Instance.gameUIManager.mZone.infoPanel.mObj.SetActive(!isPopupActive);
            Singleton<UIManager>.Instance.gameUIManager.mZone.credBoostImage.SetActive(!isPopupActive);
            credBoostEffct = GameObject.Find("NewCredAvailable(Clone)");
            if (credBoostEffct)
            {
                credBoostEffct.SetActive(!isPopupActive);
            }
            if (!isPopupActive)
            {
                Singleton<UIManager>.Instance.gameUIManager.onHomeBtnClick(true);
            }
        }
        catch (Exception)
        {

        }
    }
    /// <summary>
    /// Logs the popup screen to analytics once on start.
    /// </summary>
    private void Start()
    {
        GoogleAnalyticsManager.Instance.LogScreen(PopupType.TournamentRewardPopUp.ToString());
    }

    /// <summary>
    /// Moves a claim with several bags forward. With bags left, it unlocks the buttons and relabels
    /// the claim button with the next bag number: a total of 3 with mBagCount at 3 gives "CLAIM BAG
    /// 2". That click stops the running claim, sets the flag, lowers mBagCount and starts a new
    /// ClaimBag_Now run.
    /// </summary>
    public void OnCardClaimFinish()
    {
        if (mBagCount != 1)
        {
            ((BButton)mZone.ClaimButton.GetComponent<BButton>()).enabled = true;

            mZone.ClaimButton.interactable = true;
            mZone.fbShare.interactable = true;
            mZone.closeButton.interactable = true;
            mZone.ClaimButton.onClick.RemoveAllListeners();
            int index = totalBagCount - mBagCount + 2;
            mZone.ClaimButton.GetComponentInChildren<Text>().text = "CLAIM BAG " + index;
            mZone.ClaimButton.onClick.AddListener(() =>
            {
                ((BButton)mZone.ClaimButton.GetComponent<BButton>()).enabled = false;
                mZone.ClaimButton.interactable = false;
                mZone.fbShare.interactable = false;
                mZone.closeButton.interactable = false;
                mZone.ClaimButton.onClick.RemoveAllListeners();
                StopAllCoroutines();
                allCardClaimed_FromThisBag = true;
                mBagCount--;
                StartCoroutine(ClaimBag_Now(mBag, mBagCount, com.quavovel.bball.util.ShopItemType.BAGS, false));
            });
        }
        else
        {
            // On the last bag the flag is set and the popup is torn down through HouseCleaning
            // before mBagCount drops.
            allCardClaimed_FromThisBag = true;

            HouseCleaning(mPrizeItem);
            mBagCount--;
            StartCoroutine(ClaimBag_Now(mBag, mBagCount, com.quavovel.bball.util.ShopItemType.BAGS, false));
        }


    }
}
