/*
 * Runs the locker (stash) screen and the player's gear and ball data. At boot,
 * getStashDataFromAssetBundle reads gear ids from the profile and loads their textures from the
 * university and casual asset bundles into one list per gear type. It then moves the currently
 * selected jersey, shorts and shoes out into selectedGears and stores the remaining items in info.
 * When any bundle download other than one named URL finishes, onUniversityChange reloads the
 * university bundle, swaps matching entries to university textures, broadcasts the selected gear
 * to the stash listeners and sets the university logos. showItem fills the locker UI with ball or
 * gear rows through coroutines on the UI stash manager, and the other members look up balls,
 * unlock balls for an arena and keep the profile's newly-added gear lists and stash badge count in
 * step.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using com.quavovel.bball.api;
using static com.quavovel.bball.api.ProfileData;
using com.quavovel.bball.info;
using com.quavovel.bball.listener;
using com.quavovel.bball.play.manager;
using com.quavovel.bball.ui;
using com.quavovel.bball.util;
using com.quavovel.bball.zone;
using com.quavovel.util;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace com.quavovel.bball.manager
{
    /// <summary>
    /// RequireComponent makes Unity attach a StashItemZone to the same GameObject, which is what
    /// the lazy GetComponent lookup in mZone depends on.
    /// </summary>
    [RequireComponent(typeof(StashItemZone))]
    /*
     * class that deals with the Stash (Locker) screen
     */
    public class StashItemManager : BManager, IStash, IDownloadListener
    {
        /**
         * Reference to get all items in stash
         */
        StashInfo info;
        /**
         * Whether jersye, shorts or shoes
         */
        StashItemType sType;
        /**
         * The currently wearable items - used to compare if the currently
         * uploaded stuff is different from the downloaded stuff. If yes, then
         * if for some reason quits before uploading, then the new assets for gear
         * shouldn't be shown the next time app opens
         */
        StashInfo.Item[] selectedGears;
        /**
         * items that were added to stash, so user will be notified of new clothes
         * with a new icon
         */
        List<string> newlyAddedJerseyList;
        List<string> newlyAddedShortList;
        List<string> newlyAddedShoeList;

        private StashItemZone _mZone;
        public bool gearChanged_flag = false;
        /// <summary>
        /// Holds only the most recently started ball-row coroutine; showItem overwrites it once per
        /// card type, so the StopCoroutine on its next call reaches only that last one.
        /// </summary>
        IEnumerator populateRowsForBall;
        /// <summary>
        /// Holds the gear-row coroutine that getData is currently waiting on.
        /// </summary>
        IEnumerator populateRowsForGear;

        AssetBundle[] ballBundle;
        /**
         * reference to the zone script so that functions can be called in the zone
         */
        public StashItemZone mZone
        {
            get
            {
                // UnityEngine.Object's bool conversion is false for null and for a destroyed
                // component, so the lookup runs again in either case and the result is cached
                // otherwise.
                if (!_mZone)
                {
                    _mZone = GetComponent<StashItemZone>();
                }
                return _mZone;
            }
        }

        void Awake()
        {
            // Registering in Awake adds this manager to the shared stash and download listener
            // lists, so broadcasts such as selectedItem and downloadingComplete also reach this
            // object.
            Singleton<AllListeners>.Instance.Add<IStash>(Singleton<AllListeners>.Instance.stashListeners, this);
            Singleton<AllListeners>.Instance.Add<IDownloadListener>(Singleton<AllListeners>.Instance.univDownloadListener, this);
        }

        void Start()
        {
            // These three lists are created here rather than at declaration, so they are null
            // until Unity has called Start.
            newlyAddedJerseyList = new List<string>();
            newlyAddedShoeList = new List<string>();
            newlyAddedShortList = new List<string>();
        }

        public StashInfo getStashItems()
        {
            // info stays null until getStashDataFromAssetBundle has run, so callers before boot
            // loading finishes receive null.
            return info;
        }

        /**
         * shows a particular type of item in player stash
         */
        public void showItem(GearItemType type)
        {
            ChallengeManager.Instance.uiAvatarRuleManager.setCameraAsStashItems(type);
            var enumCardType = Enum.GetValues(typeof(CardType));
            // The number of CardType names sets how many rows are built; row i is titled with the
            // i-th enum value's name, so for balls StashBallsListArray must hold at least that
            // many lists.
            int cardTypeNameArrayLength = Enum.GetNames(typeof(CardType)).Length;

            if (type == GearItemType.BALLS)
            {
                // The ball arrays are regenerated from current data before any row is drawn, so
                // the rows reflect the latest levels and lock flags.
                Singleton<BallArchitectureManager>.Instance.generateBallsArrayForStash();
                if (populateRowsForBall != null)
                    StopCoroutine(populateRowsForBall);

                // Card zones and the card panel are reset before repopulating, so the rows are
                // rebuilt from empty instead of being appended to the previous contents.
                Singleton<UIManager>.Instance.uiStashBallManager.resetCardZonesData();
                Singleton<UIManager>.Instance.uiStashBallManager.mZone.resetCardPanel();
                Singleton<UIManager>.Instance.uiStashBallManager.SetActive(true);

                for (int i = 0; i < cardTypeNameArrayLength; i++)
                {
                    // Each row's coroutine is started without waiting for the previous one, so all
                    // ball rows fill at the same time; every row gets the same fixed tagline.
                    populateRowsForBall = Singleton<UIManager>.Instance.uiStashBallManager.populateBallCards(Singleton<BallArchitectureManager>.Instance.StashBallsListArray[i].ToArray(), enumCardType.GetValue(i).ToString(), "This is the tagline");
                    StartCoroutine(populateRowsForBall);
                }
            }
            else if (type == GearItemType.JERSEY || type == GearItemType.SHORTS || type == GearItemType.SHOES)
            {
                // Gear rows are only built while the gear container has no children, so the first
                // call creates them and later calls reuse whatever rows remain.
                if (Singleton<UIManager>.Instance.uiStashBallManager.mZone.gearTypeContainer.transform.childCount <= 0)
                    StartCoroutine(getData(cardTypeNameArrayLength, enumCardType));
            }

        }

        /// <summary>
        /// Builds gear rows strictly one after another: yield return StartCoroutine waits for each
        /// populateGearCards to finish before the next type is fetched, and the cast (CardType)i
        /// assumes the enum values run 0 to count-1.
        /// </summary>
        IEnumerator getData(int count, Array cardTypeName)
        {
            for (int i = 0; i < count; i++)
            {
                List<StashGearInfo> gearDataInfo = Singleton<GearManager>.Instance.getGearData((CardType)i);
                populateRowsForGear = Singleton<UIManager>.Instance.uiStashBallManager.populateGearCards(gearDataInfo.ToArray(), cardTypeName.GetValue(i).ToString(), "This is the tagline");
                yield return StartCoroutine(populateRowsForGear);
            }
        }

        /**
         * shows gears in a tabbed window
         */
        public void showGear()
        {
        }

        /*
         * shows balls in a tabbed window
         */
        public void showBalls()
        {
        }

        /*
         * shows the same window when showGear is called but brings the avatar tab to the front
         */
        public void showPlayer()
        {
            // Avatar textures come straight from the downloaded avatar bundle on each call, so the
            // bundle must already be available through AssetBundleManager.
            Texture[] textures = getAvatarTextures();
            UIStashBallManager mZoneRef = Singleton<UIManager>.Instance.uiStashBallManager;
            mZoneRef.mZone.avatarView.SetActive(true);

            // The avatar data pairs the player's id from the dashboard profile with those textures
            // before it is handed to the AvatarZone on the same view.
            StashInfo.Avatar data = new StashInfo.Avatar(Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserStats.PlayerId,textures);
            Singleton<UIManager>.Instance.uiStashBallManager.mZone.avatarView.GetComponent<AvatarZone>().setData(data);
            mZoneRef.mZone.ActivateBallCanvas(false, false, false);
        }

        /*
         * when a player minigame is present, this is called - currently not in use
         */
        public void openLocker(bool status)
        {
        }

        /*
         * when a player minigame is complete, and the stash screen needs to be restored
         */
        public void openMiniGame()
        {
            // Restoring the stash screen after a minigame is left entirely to the zone's
            // resetZoneState.
            mZone.resetZoneState();
        }

        /* bagString is the name of the StashSlotData Function which returns
         * the stashslotdata. This is the only purpose of this variable.
         * 
         * slotIndex is the index of the slot. For example, game_slot_1's slotIndex is 0
         * this is useful if you wanna know exactly which stash you are invoking
         * CHECK ACCOUNTSTASHINFO FOR PROPER BAGSTRING IDS
         */
        public void showBags(string bagString, int slotIndex = -1)
        {
        }

        public void selectPlayer(Texture texture, int id)
        {
        }

        public void selectedItem(Texture texture, GearItemType type)
        {
            // Only the three clothing types play the click sound; this also runs for the
            // broadcasts from onUniversityChange, because this manager is itself in
            // stashListeners.
            if (type == GearItemType.JERSEY || type == GearItemType.SHORTS || type == GearItemType.SHOES)
                Singleton<GameAudioManager>.Instance.stash3dItemClick(Resources.Load(GameConstants.GearItemScroll) as AudioClip);
        }

        public void upgradeBall(int ballID, int upgradeCost, UnityAction<bool> action)
        {
        }

        /// <summary>
        /// Unlocks every ball whose unlock arena equals arenaIndex, across all card-type lists of
        /// the stash ball array.
        /// </summary>
        public void onArenaUnlocking(int arenaIndex)
        {
            List<BallInfo>[] ballArray = Singleton<BallArchitectureManager>.Instance.StashBallsListArray;

            for (int i = 0; i < ballArray.Length; i++)
            {
                for (int j = 0; j < ballArray[i].Count; j++)
                {
                    // Only balls still at level 0 are changed, so balls already above level 0 keep
                    // their state and a repeat call for the same arena leaves them alone.
                    if (ballArray[i][j].level == 0 && Singleton<BallArchitectureManager>.Instance.getBallData(ballArray[i][j].id).unlocksAtArena == arenaIndex)
                    {
                        // The level is raised to 1 first, then the lock, equip and card-found
                        // flags are set on the stash entry, and finally updateStashBallListArray
                        // is called for that id with a null second argument.
                        Singleton<BallArchitectureManager>.Instance.setBallLevel(ballArray[i][j].id, 1);
                        Singleton<BallArchitectureManager>.Instance.StashBallsListArray[i][j].isLocked = false;
                        Singleton<BallArchitectureManager>.Instance.StashBallsListArray[i][j].isEquiped = false;
                        Singleton<BallArchitectureManager>.Instance.StashBallsListArray[i][j].isUnlockedButCardNotFound = true;
                        Singleton<BallArchitectureManager>.Instance.updateStashBallListArray(ballArray[i][j].id, null);
                    }
                }
            }
        }

        /// <summary>
        /// Picks the profile's newly-added id list that matches the gear type; any type other than
        /// jersey, shorts or shoes yields null.
        /// </summary>
        private List<string> getNewlyAddedGearList(GearItemType type)
        {
            List<string> mList = null;
            switch (type)
            {
                case GearItemType.JERSEY:
                    mList = Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.MyStash.NewlyAddedJersies;
                    break;
                case GearItemType.SHORTS:
                    mList = Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.MyStash.NewlyAddedShorts;
                    break;
                case GearItemType.SHOES:
                    mList = Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.MyStash.NewlyAddedShoes;
                    break;
            }
            return mList;
        }

        /// <summary>
        /// All three lists are emptied before setStashCount runs, so the badge count is recomputed
        /// from the emptied lists.
        /// </summary>
        public void clearAllNewlyAddedGearList()
        {
            Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.MyStash.NewlyAddedJersies.Clear();
            Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.MyStash.NewlyAddedShoes.Clear();
            Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.MyStash.NewlyAddedShorts.Clear();
            Singleton<UIManager>.Instance.gameUIManager.mZone.bZone.setStashCount();
        }

        /// <summary>
        /// Removes one id from the matching newly-added list and writes the list back to the
        /// profile; List.Remove drops only the first occurrence, so a duplicated id leaves one copy
        /// behind.
        /// </summary>
        public void updateNewlyAddedGearList(GearItemType type, string id)
        {
            // This empty list is replaced in every handled case; for any other type nothing is
            // removed, but the stash count below is still refreshed.
            List<string> mList = new List<string>();
            switch (type)
            {
                case GearItemType.JERSEY:
                    mList = Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.MyStash.NewlyAddedJersies;
                    if (mList.Contains(id))
                    {
                        mList.Remove(id);
                    }
                    Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.MyStash.NewlyAddedJersies = mList;
                    break;
                case GearItemType.SHOES:
                    mList = Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.MyStash.NewlyAddedShoes;
                    if (mList.Contains(id))
                    {
                        mList.Remove(id);
                    }
                    Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.MyStash.NewlyAddedShoes = mList;
                    break;
                case GearItemType.SHORTS:
                    mList = Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.MyStash.NewlyAddedShorts;
                    if (mList.Contains(id))
                    {
                        mList.Remove(id);
                    }
                    Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.MyStash.NewlyAddedShorts = mList;
                    break;
            }
            // The badge count is refreshed after the removal so it no longer counts the item the
            // player has just seen.
            Singleton<UIManager>.Instance.gameUIManager.mZone.bZone.setStashCount();
        }

        public AssetBundle loadUnivGearBundle()
        {
            // A university id that is empty or only whitespace after Trim means no university
            // bundle, and callers check for the null result.
            if (Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserStats.selectedUniversityId.Trim().Length <= 0)
                return null;

            // The selected university id is first mapped to a bundle number, then to a URL, and
            // the bundle is fetched by that URL.
            int univBundleId = Singleton<EnvironmentManager>.Instance.getUnivData<int>(univDataRetType.univBundleId, Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserStats.selectedUniversityId);
                string univGearBundleUrl = Singleton<DashboardManager>.Instance.dashboardInfo.AssetBundleData.getUniversityBundleURL(univBundleId);
                 
                return Singleton<AssetBundleManager>.Instance.getAssetBundle(univGearBundleUrl);
        }

        /**
         * using the Avatar id stored in dashboardInfo, returns the players
         */
        public Texture[] getAvatarTextures()
        {
            // An AvatarModel of 1 switches to the female avatar URL; every other value keeps
            // PlayerAvatarURL.
            int avatarType = Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserStats.AvatarModel;
            string avatarBundleUrl = Singleton<DashboardManager>.Instance.dashboardInfo.AssetBundleData.PlayerAvatarURL;

            if (avatarType == 1)
            {
                avatarBundleUrl = Singleton<DashboardManager>.Instance.dashboardInfo.AssetBundleData.PlayerFemaleAvatarURL;
            }

            AssetBundle avatarBundle = Singleton<AssetBundleManager>.Instance.getAssetBundle(avatarBundleUrl);
            // LoadAllAssets returns every Texture in the bundle, in the order the bundle returns
            // them.
            Texture[] avataararray = avatarBundle.LoadAllAssets<Texture>();

            return avataararray;
        }

        public AssetBundle loadCasualGearBundle()
        {
            // Unlike the university path, the casual bundle is fetched with no null check, so it
            // must already be available when boot loading runs.
            AssetBundle gearAndAvatarBundle = Singleton<AssetBundleManager>.Instance.getAssetBundle(
                                                    Singleton<DashboardManager>.Instance.dashboardInfo.AssetBundleData.gearsURL.CasualGearsURL
                                                );
            return gearAndAvatarBundle;
        }

        /**
         * Gets called in BootManager
         */
        public void getStashDataFromAssetBundle()
        {
            // Builds info and selectedGears from the profile's gear id lists; it has to run before
            // onUniversityChange, which reads and rewrites info's lists.
            myStash stash = Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.MyStash;
            int totalIndex = (stash.CommonJerseyArray.Count +
                              stash.CommonShortsArray.Count +
                              stash.CommonShoesArray.Count +
                              stash.RareJerseyArray.Count +
                              stash.RareShortsArray.Count +
                              stash.RareShoesArray.Count +
                              stash.EpicJerseyArray.Count +
                              stash.EpicShortsArray.Count +
                              stash.EpicShoesArray.Count);

            ArrayList JerseyItems = new ArrayList();
            ArrayList ShoesItems = new ArrayList();
            ArrayList ShortsItems = new ArrayList();

            // The university bundle is loaded first, so in each type's list its items come before
            // the casual ones; the court texture listeners get the same bundle.
            AssetBundle gearBundleUniv = loadUnivGearBundle();
            if (gearBundleUniv != null)
            {
                Singleton<AllListeners>.Instance.courtTexturesListener.ForEach(
                  x =>
                  {
                      x.changeCourtTextures(gearBundleUniv);
                  }
                );

                loadTextures(
                                gearBundleUniv,
                                JerseyItems,
                                stash.getUniversityGear(GearItemType.JERSEY),
                                "J",
                                GearType.University
                             );
                loadTextures(
                                gearBundleUniv,
                                ShoesItems,
                                Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.MyStash.getUniversityGear(GearItemType.SHOES),
                                "S",
                                GearType.University
                            );
                loadTextures(
                                gearBundleUniv,
                                ShortsItems,
                                Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.MyStash.getUniversityGear(GearItemType.SHORTS),
                                "P",
                                GearType.University
                             );

            }

            // Casual gear is loaded whether or not a university bundle exists.
            AssetBundle gearBundleCasual = loadCasualGearBundle();
            loadTextures(
                            gearBundleCasual,
                            JerseyItems,
                            stash.getCasualGear(GearItemType.JERSEY),
                            "J",
                            GearType.Casual
                         );
            loadTextures(
                            gearBundleCasual,
                            ShoesItems,
                            stash.getCasualGear(GearItemType.SHOES),
                            "S",
                            GearType.Casual
                        );
            loadTextures(
                            gearBundleCasual,
                            ShortsItems,
                            stash.getCasualGear(GearItemType.SHORTS),
                            "P",
                            GearType.Casual
                         );


            // A fresh three-slot array is created on each call and indexed by the integer value of
            // GearItemType, so the three clothing types must map into 0..2.
            selectedGears = new StashInfo.Item[3];

            // to be used at the end of level end game screen
            string selectedJerseyId = Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserStats.SelectedJerseyId;
            string selectedShortsId = Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserStats.SelectedShortsId;
            string selectedShoesId = Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserStats.SelectedShoesId;

            // find the selected gear for the player and give back the same asset in the Asset
            JerseyItems = searchForSelectedItem(selectedJerseyId, JerseyItems, GearItemType.JERSEY);
            ShortsItems = searchForSelectedItem(selectedShortsId, ShortsItems, GearItemType.SHORTS);
            ShoesItems = searchForSelectedItem(selectedShoesId, ShoesItems, GearItemType.SHOES);
            info = new StashInfo(JerseyItems, null, ShortsItems, ShoesItems);
        }

        /// <summary>
        /// Works like searchForSelectedItem, but instead of removing the match it puts replaceItem
        /// at the same index, so the list keeps its length and order; it stops at the first id
        /// match.
        /// </summary>
        void searchAndReplaceItem(string id, ArrayList list, GearItemType type, StashInfo.Item replaceItem)
        {
            int count = list.Count;
            for (int i = 0; i < count; i++)
            {
                StashInfo.Item item = (StashInfo.Item)list[i];

                if (item.Id == id)
                {
                    selectedGears[(int)type] = item;
                    list[i] = replaceItem;
                    break;
                }
            }
            return;
        }
        /**
         * Searches the items based on the quip 
         * string
         */
        ArrayList searchForSelectedItem(string nameAsID, ArrayList list, GearItemType gearType)
        {
            // The break right after Remove is required: an ArrayList enumerator throws
            // InvalidOperationException on its next step once the list has changed. It also means
            // only the first matching item is taken.
            foreach (StashInfo.Item item in list)
            {

                if (item.Id == nameAsID)
                {
                    selectedGears[(int)gearType] = item;
                    list.Remove(item);
                    break;
                }
            }
            return list;
        }

        /// <summary>
        /// Appends one StashInfo.Item per id, in the order of the id list, to the shared ArrayList
        /// passed by the caller.
        /// </summary>
        void loadTextures(AssetBundle gearBundle, ArrayList aList, List<string> list, string symbol, GearType itemType)
        {
            for (int i = 0; i < list.Count; i++)
            {
                loadTexture(gearBundle, aList, symbol, itemType ,list[i]);
            }
        }


        /**
         * load textures for the jersey, shoes and shorts according to
         * the symbols (J,S,P) respectively
         */
        public void loadTexture(AssetBundle gearBundle, ArrayList texturesList, string symbol, GearType itemType, string id)
        {
            // Whatever returnTexture builds is appended, even when its texture could not be found
            // in the bundle.
            texturesList.Add(returnTexture(gearBundle, symbol, itemType, id));
        }

        /**
         * load the texture having "Name"'s name
         */
        public void loadTexture(Texture texture, ArrayList texturesList, string textureName, string id)
        {
            // Wraps an already loaded texture with its id, so no bundle lookup happens here.
            texturesList.Add(new StashInfo.Item(texture, id));
        }

        /// <summary>
        /// Builds the bundle asset name from the gear id: with university id U7, symbol J and id
        /// 12, university gear looks up "U7_J12" and casual gear looks up "J12".
        /// </summary>
        public StashInfo.Item returnTexture(AssetBundle gearBundle, string symbol, GearType itemType, string id)
        {
            string newId = string.Empty;
            if (itemType == GearType.University)
            {
                newId = Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserStats.selectedUniversityId + "_" + symbol + id;
            }
            else if (itemType == GearType.Casual)
            {
                newId = symbol + id;
            }
            // Unity's LoadAsset returns null when no asset has that name; the item keeps the plain
            // gear id, not the bundle asset name.
            return new StashInfo.Item( gearBundle.LoadAsset<Texture>(newId) , id);
        }

        public BallInfo getBallData(string ballId)
        {
            // Turns the string id into the numeric one through BallArchitectureManager, then uses
            // the numeric overload, which subtracts one from it.
            int id = Singleton<BallArchitectureManager>.Instance.getBallId(ballId);
            return getBallData(id);
        }

        public BallInfo getBallData(int ballId)
        {
            // The argument is reduced by one before matching against each BallInfo.id, so
            // getBallData(3) returns the ball whose id field is 2.
            ballId = ballId - 1;
            List<BallInfo>[] ballArray = Singleton<BallArchitectureManager>.Instance.StashBallsListArray;

            for (int i = 0; i < ballArray.Length; i++)
            {
                for (int j = 0; j < ballArray[i].Count; j++)
                {
                    if (ballArray[i][j].id == ballId)
                        return ballArray[i][j];
                }
            }
            // When no ball matches, the first ball of the first list is returned, so this method
            // never returns null for a non-empty array.
            return ballArray[0][0];
        }

        public int getBallpositionInUI(int ballindex)
        {
            // Reads the UI position from the ball tier container entry at ballindex in
            // EnvironmentManager.
            return Singleton<EnvironmentManager>.Instance.getBallTierData<BallType>(ballDataRetType.ballTypeInfoContainer,ballindex).positionInUI;
        }

        public int getArenaUnlocksAt(int ballindex)
        {
            // Same tier entry as getBallpositionInUI, but returns the arena at which that tier
            // unlocks.
            return Singleton<EnvironmentManager>.Instance.getBallTierData<BallType>(ballDataRetType.ballTypeInfoContainer, ballindex).unlocksAtArena;
        }

        public BallInfo[] getAllStashBallData()
        {
            // The result has one slot per entry in the profile's BallData; slot i is filled by
            // getBallData(i + 1), which looks up the ball whose id field equals i.
            int ballLength = Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.MyStash.BallData.Length;
            BallInfo[] data = new BallInfo[ballLength];


            for (int i = 0; i < ballLength; i++)
            {
                data[i] = getBallData(i + 1);
            }
            return data;
        }

        public void downloadingStarted()
        {
        }

        public void downloadingComplete(string url)
        {
            // The download of this one URL is ignored; every other finished download rebuilds the
            // university assets.
            if (url.Equals("AssetBundle/aburl_list_and"))
            {
                return;
            }
            StartCoroutine(onUniversityChange());
        }

        public void downloadingGoingOn(float percentage)
        {
        }

        IEnumerator onUniversityChange()
        {
            AssetBundle gearBundleUniv = loadUnivGearBundle();
            // One end-of-frame wait comes after the bundle is requested and before its null check.
            yield return new WaitForEndOfFrame();

            // Without a university bundle the coroutine ends before branding, court textures, gear
            // or logos are touched.
            if(gearBundleUniv == null)
                yield break;

            Singleton<AllListeners>.Instance.brandingStatusListener.ForEach(
               x =>
               {
                   x.enableBranding();
               }
            );

            Singleton<AllListeners>.Instance.courtTexturesListener.ForEach(
                x =>
                {
                    x.changeCourtTextures(gearBundleUniv);
                }
             );
			
            myStash stash = Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.MyStash;
            /* Changing the jersey asset to the one that is hosted in
             * university assestbundle if selected jersey is of form 100*/
            for (int j = 0; j < info.jerseies.Count; j++)
            {
                // Relies on info already being built by getStashDataFromAssetBundle. Entries are
                // replaced from the start of the list only while their ids contain "100": with ids
                // "1001", "1002", "7", "1003", the first two are swapped to university textures,
                // the loop stops at "7" and "1003" is left alone.
                StashInfo.Item jersey = null;
                string id = ((StashInfo.Item)info.jerseies[j]).Id;
                // Contains is a substring test, so an id such as "2100" also matches.
                if (id.Contains("100"))
                {
                    jersey = returnTexture(
                                 gearBundleUniv,
                                 "J",
                                 GearType.University,
                                 ((StashInfo.Item)info.jerseies[j]).Id
                             );
                }
                else
                {
                    break;
                }
                info.jerseies[j] = jersey;
            }

            /* Changing the shorts asset to the one that is hosted in
             * university assestbundle if selected shorts is of form 100*/
            for (int j = 0; j < info.shorts.Count; j++)
            {
                // Same leading-run replacement for shorts, looking up university assets with the P
                // symbol.
                StashInfo.Item shorts = null;
                string id = ((StashInfo.Item)info.shorts[j]).Id;
                if (id.Contains("100"))
                {
                    shorts = returnTexture(
                                 gearBundleUniv,
                                 "P",
                                 GearType.University,
                                 ((StashInfo.Item)info.shorts[j]).Id
                             );
                }
                else
                {
                    break;
                }
                info.shorts[j] = shorts;
            }

            /* Changing the shoes asset to the one that is hosted in
             * university assestbundle if selected shoes is of form 100*/
            for (int j = 0; j < info.shoes.Count; j++)
            {
                // Same leading-run replacement for shoes, looking up university assets with the S
                // symbol.
                StashInfo.Item shoes = null;
                string id = ((StashInfo.Item)info.shoes[j]).Id;
                if (id.Contains("100"))
                {
                    shoes = returnTexture(
                                 gearBundleUniv,
                                 "S",
                                 GearType.University,
                                 ((StashInfo.Item)info.shoes[j]).Id
                             );
                }
                else
                {
                    break;
                }
                info.shoes[j] = shoes;
            }

            //If tutorial mode is selected then set player in tutorial mode
            string jerseyId = "1000C";
            // In Tutorial1 the profile's selected jersey is overwritten with the fixed id and that
            // id is used; otherwise the stored selection is used. The fixed id contains "100", so
            // tutorial mode always takes the branch below.
            if (BManager<GameManager>.Instance.tutorialType == TutorialType.Tutorial1)
            {
                Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserStats.SelectedJerseyId = "1000C";
            }
            else
            {
                jerseyId = Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserStats.SelectedJerseyId;
            }

            // Only ids containing "100" get a university texture and a broadcast here; other
            // selections are not announced by this coroutine.
            if (jerseyId.Contains("100"))
            {
                StashInfo.Item jersey_ = null;
                jersey_ = returnTexture(
                                gearBundleUniv,
                                "J", GearType.University,
                                jerseyId
                           );
                // The loaded texture is renamed to the gear id before it is sent to the listeners.
                jersey_.Data.name = string.Empty+jerseyId;


                // Every registered stash listener receives the jersey, including this manager,
                // whose selectedItem plays the click sound.
                Singleton<AllListeners>.Instance.stashListeners.ForEach(
                 x =>
                 {
                     x.selectedItem(jersey_.Data, GearItemType.JERSEY);
                 }
                );
            }
            //If tutorial mode is selected then set player in tutorial mode
            string shortsId = "1000C";
            // Same tutorial override for shorts: the fixed id replaces the profile's stored
            // selection.
            if (BManager<GameManager>.Instance.tutorialType == TutorialType.Tutorial1)
            {
                Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserStats.SelectedShortsId = "1000C";
            }
            else
            {
                shortsId = Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserStats.SelectedShortsId;
            }

            // Shorts follow the same rule: the university texture is loaded with the P symbol,
            // renamed to the id and broadcast.
            if (shortsId.Contains("100"))
            {
                StashInfo.Item shorts_ = null;
                shorts_ = returnTexture(
                                gearBundleUniv,
                                "P", GearType.University,
                                shortsId
                           );
                shorts_.Data.name = string.Empty+shortsId;

                Singleton<AllListeners>.Instance.stashListeners.ForEach(
                x =>
                {
                    x.selectedItem(shorts_.Data, GearItemType.SHORTS);
                }
            );
            }
            //If tutorial mode is selected then set player in tutorial mode
            string shoesId = "1000C";
            // Same tutorial override for shoes.
            if (BManager<GameManager>.Instance.tutorialType == TutorialType.Tutorial1)
            {
                Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserStats.SelectedShoesId = "1000C";
            }
            else
            {
                shoesId = Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserStats.SelectedShoesId;
            }

            // Shoes follow the same rule with the S symbol.
            if (shoesId.Contains("100"))
            {
                StashInfo.Item shoes_ = null;
                shoes_ = returnTexture(
                                gearBundleUniv,
                                "S", GearType.University,
                                shoesId
                           );
                shoes_.Data.name = string.Empty+shoesId;


                Singleton<AllListeners>.Instance.stashListeners.ForEach(
                 x =>
                 {
                     x.selectedItem(shoes_.Data, GearItemType.SHOES);
                 }
                );
            }

            // University Logo of Pause Screen
            AssetBundle logoBundle = Singleton<AssetBundleManager>.Instance.getAssetBundle(Singleton<DashboardManager>.Instance.dashboardInfo.AssetBundleData.UniversityLogos);
            // Another end-of-frame wait follows the logo bundle request and comes before any
            // sprite is read from it.
            yield return new WaitForEndOfFrame();
            // The second pause-screen logo image gets the sprite whose asset name is the selected
            // university id.
            Singleton<UIManager>.Instance.gameUIManager.mZone.universityLogosInScreen[1].GetComponent<Image>().sprite = Singleton<AssetBundleManager>.Instance.loadAsset<Sprite>(
            Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserStats.selectedUniversityId, logoBundle);

            // University Logo of played level
            Singleton<UIManager>.Instance.gameUIManager.mZone.universityLogo.SetActive(true);
            // The level logo is activated and given the same sprite lookup; the home screen line
            // below copies this sprite, so it has to run after this assignment.
            Singleton<UIManager>.Instance.gameUIManager.mZone.universityLogo.sprite = Singleton<AssetBundleManager>.Instance.loadAsset<Sprite>(
                Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserStats.selectedUniversityId, logoBundle);

            // University Logo of Home Screen
            Singleton<UIManager>.Instance.homeScreenDisplayManager.mZone.jumbotronUnivLogo.sprite = Singleton<UIManager>.Instance.gameUIManager.mZone.universityLogo.sprite;
        }



    }
}
