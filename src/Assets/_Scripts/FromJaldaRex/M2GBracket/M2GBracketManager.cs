/*
 * Drives a three-level knockout bracket of universities that the player unlocks by winning M2G
 * matches. The level comes from M2GMatchesWon, measured against a base of three wins for each
 * entry in M2GManager's university list. On enable it computes that level, then loads or creates
 * the level 1, 2 and 3 university lists (up to eight, four and two entries), each later list
 * picked pairwise from the one before and saved to PlayerPrefs as comma-joined text.
 * generateUnivListForCurrentLevel runs after a win: on a threshold count it builds and saves the
 * next list, marks the stadium's match status, and chains a reward popup, fillBracketUI, a
 * mask-widening coroutine and the map manager's node completion. currentBracketLevel and
 * m2gCompleted are shared by the fill, mask and stadium lookups, and Stadium is indexed by level
 * minus one, so those calls need a level of at least 1.
 */
using UnityEngine;
using System.Collections;
using com.quavovel.bball.zone;
using System.Collections.Generic;
using com.quavovel.util;
using com.quavovel.bball.api;
using com.quavovel.bball.data;
using static com.quavovel.bball.data.ItemsData;
using com.quavovel.bball.manager;
using com.quavovel.bball.util;
using UnityEngine.Events;
using UnityEngine.UI;

namespace com.quavovel.bball.manager
{
    public class M2GBracketManager : BManager
    {
        /// <summary>
        /// Cached M2GBracketZone, filled on the first read of mZone.
        /// </summary>
        private M2GBracketZone _zone;
        /// <summary>
        /// Calls GetComponent only while the cache is null, so later reads reuse the same zone from
        /// this GameObject.
        /// </summary>
        public M2GBracketZone mZone       {          get          {              if (_zone == null)              {                  _zone = GetComponent<M2GBracketZone>();              }              return _zone;          }      }
        /// <summary>
        /// Level 1 list: the player's selected university first, then up to seven random picks, so
        /// normally eight entries.
        /// </summary>
        private List<string> bracketL1UnivList;
        /// <summary>
        /// Level 2 list: one winner from each adjacent pair of the level 1 list, so half its size.
        /// </summary>
        private List<string> bracketL2UnivList;
        /// <summary>
        /// Level 3 list: one winner from each adjacent pair of the level 2 list.
        /// </summary>
        private List<string> bracketL3UnivList;
        /// <summary>
        /// 0 while the bracket is locked, then 1 to 3; both the Stadium index and the mask width
        /// are keyed on it.
        /// </summary>
        public int currentBracketLevel=0;
        /// <summary>
        /// Set once the win count reaches the final threshold; it selects the widest mask and
        /// enables the icon refresh on the third stadium.
        /// </summary>
        bool m2gCompleted = false;

        #region DELEGATE INITIALIZATION
        private static UnityAction m2gBracketCompletionCallback = null;
        private static UnityAction rewardBtnCallback = null;
        #endregion

        // Use this for initialization
        void OnEnable()
        {
            // The level is computed first because the loaders consult it, and L1, L2 and L3 load
            // in that order because a missing list is built by pairing down the one before it.
            calculateCurrentBracketlevel();
            getL1FromPrefs();
            getL2FromPrefs();
            getL3FromPrefs();
        }

        public List<string> BracketL1UnivList
        {
            get { return bracketL1UnivList; }
        }

        public List<string> BracketL2UnivList
        {
            get { return bracketL2UnivList; }
        }

        public List<string> BracketL3UnivList
        {
            get { return bracketL3UnivList; }
        }

        #region L3 BRACKETS CALCULATIONS

        /// <summary>
        /// Three wins per step above a base of three times the university count. With 10
        /// universities (base 30), 29 wins gives 0, 30–32 give 1, 33–35 give 2, 36–38 give 3, and
        /// 39 or more give 3 with m2gCompleted set.
        /// </summary>
        private void calculateCurrentBracketlevel()
        {
            // Reset first so a count below the base leaves the level at 0 rather than a stale
            // value.
            currentBracketLevel = 0;
            // Checked from the highest threshold down, so the first match decides the level.
            if (Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserStats.M2GMatchesWon >= ((Singleton<M2GManager>.Instance.M2gUnivData.m2gUnivList.Length * 3) + 9))
            {
                currentBracketLevel = 3;
                m2gCompleted = true;
            }
            else if (Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserStats.M2GMatchesWon >= ((Singleton<M2GManager>.Instance.M2gUnivData.m2gUnivList.Length * 3) + 6))
            {
                currentBracketLevel = 3;
            }
            else if (Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserStats.M2GMatchesWon >= ((Singleton<M2GManager>.Instance.M2gUnivData.m2gUnivList.Length * 3) + 3))
            {
                currentBracketLevel = 2;
            }
            else if (Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserStats.M2GMatchesWon >= (Singleton<M2GManager>.Instance.M2gUnivData.m2gUnivList.Length * 3))
            {
                currentBracketLevel = 1;
            }
        }

        /// <summary>
        /// Compares the exact win count to the base, base+3 and base+6, so each list is generated
        /// only on the win that lands on its threshold. button is passed through to the map
        /// manager's onM2gNodeCompletion.
        /// </summary>
        public void generateUnivListForCurrentLevel(int button = -1)
        {
            if (Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserStats.M2GMatchesWon == Singleton<M2GManager>.Instance.M2gUnivData.m2gUnivList.Length * 3)
            {
                //first programmatic instance of L1 bracket Generation
                generateL1UnivsListForM2GBracket(Singleton<M2GManager>.Instance.M2gUnivData.m2gUnivList, 7);
                // Saved right away so the next OnEnable reloads this draw instead of drawing
                // again.
                saveBracketUnivList(Singleton<M2GManager>.Instance.m2gBracketManager.BracketL1UnivList, 1);
                currentBracketLevel = 1;
                playSound();
            }
            else if (Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserStats.M2GMatchesWon == (Singleton<M2GManager>.Instance.M2gUnivData.m2gUnivList.Length * 3) + 3)
            {
                //generate L2 bracket
                Singleton<M2GManager>.Instance.m2gBracketManager.generateUnivsListForM2GBracketL2();
                Singleton<M2GManager>.Instance.m2gBracketManager.saveL2ToPrefs();
                playSound();
                // Stadium 0 is marked won (3 bracket wins is the level 1 target), and the callback
                // goes to the node's setMatchesStatus. Inside the callback the level becomes 2
                // only after the stadium 0 reward popup is created.
                setNodeMatchStatus(3, 1, () =>
                {
                    showRewardPopUp(button, 0);
                    // showRewardPopUp's claim handler reads currentBracketLevel when it runs, so a
                    // claim made after this line uses level 2.
                    currentBracketLevel = 2;
                });
            }
            else if (Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserStats.M2GMatchesWon == (Singleton<M2GManager>.Instance.M2gUnivData.m2gUnivList.Length * 3) + 6)
            {
                //generate L3 bracket
                Singleton<M2GManager>.Instance.m2gBracketManager.generateUnivsListForM2GBracketL3();
                Singleton<M2GManager>.Instance.m2gBracketManager.saveL3ToPrefs();
                playSound();
                // Same pattern one level up: stadium 1 with 6 bracket wins, then a reward popup on
                // stadium 1 and level 3.
                setNodeMatchStatus(6, 2, () =>
                {
                    showRewardPopUp(button, 1);
                    currentBracketLevel = 3;
                });
            }
            else if (currentBracketLevel == 3)
            {
                // Reached whenever the level is already 3 and none of the exact threshold counts
                // matched. It redraws, animates the mask, marks the final stadium won and offers
                // the completion reward.
                fillBracketUI();
                // The current stadium is switched off during the mask animation and switched back
                // on in its completion callback.
                mZone.Stadium[currentBracketLevel - 1].GetComponent<M2GUnivPrefabManager>().setCurrentNodeState(false);
                showProgressInBrackets(true, () =>
                {
                    mZone.Stadium[Singleton<M2GManager>.Instance.m2gBracketManager.currentBracketLevel - 1].GetComponent<M2GUnivPrefabManager>().setCurrentNodeState(true);
                    Singleton<M2GManager>.Instance.m2gMapManager.onM2gNodeCompletion(button);
                });
                //Set final match status as complete
                m2gCompleted = true;
                // Nine bracket wins is the level 3 target (3 × 3), so stadium 2 shows all matches
                // won.
                setNodeMatchStatus(9, 3);
                //Create M2G Completion Popup
                M2GMatchInfoManager matchInfo = mZone.Stadium[2].GetComponent<M2GUnivPrefabManager>().createM2GNodePopUp();
                // Claiming this reward runs onM2gCompletion.
                matchInfo.askUserToClaimReward(()=> onM2gCompletion());
            }
        }

        private void showRewardPopUp(int button, int stadium)
        {
            // Claiming the popup redraws every unlocked level, hides the current level's stadium
            // while the mask widens, then shows it again and reports the node to the map manager.
            M2GMatchInfoManager matchInfo = mZone.Stadium[stadium].GetComponent<M2GUnivPrefabManager>().createM2GNodePopUp();
            matchInfo.askUserToClaimReward(() =>
            {
                fillBracketUI();
                mZone.Stadium[currentBracketLevel - 1].GetComponent<M2GUnivPrefabManager>().setCurrentNodeState(false);
                showProgressInBrackets(true, () =>
                {
                    mZone.Stadium[Singleton<M2GManager>.Instance.m2gBracketManager.currentBracketLevel - 1].GetComponent<M2GUnivPrefabManager>().setCurrentNodeState(true);
                    Singleton<M2GManager>.Instance.m2gMapManager.onM2gNodeCompletion(button);
                });
            });
        }
        /// <summary>
        /// Generates the universities list for M2G bracket.
        /// Takes listSize random universities out of the valid ones. Also guarantees that current selected univ is always included
        /// </summary>
        /// <param name="validUnivsList">Universities list.</param>
        /// <param name="listSize">list size , eg, 7</param>
        public void generateL1UnivsListForM2GBracket(string[] validUnivsList, int listSize)
        {
            List<string> bracketList = new List<string>();
            bracketList.Add(Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserStats.selectedUniversityId);
            // Selection sampling: each entry is taken with probability remainingToSelect /
            // remainingToRead. That gives exactly listSize picks when the source has at least that
            // many, and every entry the same chance.
            int remainingToSelect = listSize;
            int remainingToRead = validUnivsList.Length;
            for (int i = 0; i < validUnivsList.Length; i++)
            {
                // Unity's int Random.Range excludes the upper bound, so this draws
                // 1..remainingToRead. With 10 left to read and 7 left to pick, a draw of 1–7 takes
                // the entry, a 70% chance.
                int randomNumber = UnityEngine.Random.Range(1, remainingToRead + 1);

                if (randomNumber <= remainingToSelect)
                {
                    bracketList.Add(validUnivsList[i]);
                    remainingToSelect--;
                    // Stops as soon as the quota is met.
                    if (remainingToSelect == 0) break;
                }
                remainingToRead--;
            }
            // The target is listSize + 1 because the selected university already fills one slot.
            // With a source of 5 and listSize 7, every draw is at most 5 and so all five are taken
            // in the first loop; this top-up finds nothing new and the list ends with 6 entries.
            if (bracketList.Count < (listSize + 1))
            {
                remainingToSelect = (listSize+1) - bracketList.Count;
                for (int i = 0; i < validUnivsList.Length; i++)
                {
                    if (!bracketList.Contains(validUnivsList[i]))
                    {
                        bracketList.Add(validUnivsList[i]);
                        remainingToSelect--;
                        if (remainingToSelect == 0) break;
                    }
                }
            }
            // Replaces the field only; callers save it separately.
            bracketL1UnivList = bracketList;
        }

        private void generateM2GBracketUnivList(string[] univArray, int index)
        {
        }    

        /// <summary>
        /// Joins the entries with commas, so ["a","b","c"] becomes "a,b,c", under the key for level
        /// 1, 2 or 3; any other level writes nothing. Entries must not contain commas, or they will
        /// not split back into the same list.
        /// </summary>
        public void saveBracketUnivList(List<string> list, int level)
        {
            string save = string.Empty;
            // The loop stops one short so the last entry goes on without a trailing comma.
            for (int i = 0; i < list.Count - 1; i++)
            {
                save = save + list[i] + ",";
            }
            save += list[list.Count - 1];

            switch (level)
            {
                case 1: PlayerPrefs.SetString(PrefsConsts.M2G_BRACKET_L1_LIST, save); break;
                case 2: PlayerPrefs.SetString(PrefsConsts.M2G_BRACKET_L2_LIST, save); break;
                case 3: PlayerPrefs.SetString(PrefsConsts.M2G_BRACKET_L3_LIST, save); break;
            }
        }

        /// <summary>
        /// An empty stored string leaves that list as it was rather than clearing it.
        /// </summary>
        public void loadBracketUnivListFromPrefs()
        {
            string L1listString = PlayerPrefs.GetString(PrefsConsts.M2G_BRACKET_L1_LIST, string.Empty);
            if (L1listString.Length > 0)
            {
                string[] l1List = L1listString.Split(',');
                bracketL1UnivList = new List<string>();
                foreach (string s in l1List)
                {
                    bracketL1UnivList.Add(s);
                }
            }
            string L2listString = PlayerPrefs.GetString(PrefsConsts.M2G_BRACKET_L2_LIST, string.Empty);
            if (L2listString.Length > 0)
            {
                string[] l2List = L2listString.Split(',');
                bracketL2UnivList = new List<string>();
                foreach (string s in l2List)
                {
                    bracketL2UnivList.Add(s);
                }
            }

            string L3listString = PlayerPrefs.GetString(PrefsConsts.M2G_BRACKET_L3_LIST, string.Empty);
            if (L3listString.Length > 0)
            {
                string[] l3List = L3listString.Split(',');
                bracketL3UnivList = new List<string>();
                foreach (string s in l3List)
                {
                    bracketL3UnivList.Add(s);
                }
            }
        }

        /// <summary>
        /// Entries are taken in pairs (i, i+1). A pair holding the player's university always sends
        /// it through, and any other pair sends one of its two at random. Eight level 1 entries
        /// give four at level 2 and two at level 3; the source list needs an even count, and levels
        /// other than 2 and 3 change nothing.
        /// </summary>
        public void generateUnivsListForM2GBracket(int level)
        {
            string userUniv = Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserStats.selectedUniversityId;
            switch (level)
            {
                case 2:
                    bracketL2UnivList = new List<string>();
                    for (int i = 0; i < bracketL1UnivList.Count; i++)
                    {
                        // Both slots are checked so the player advances whichever side of the pair
                        // they sit on.
                        if ((bracketL1UnivList[i] == userUniv) || (bracketL1UnivList[i + 1] == userUniv))
                        {
                            // This i++ plus the loop's own i++ move two entries, to the next pair.
                            bracketL2UnivList.Add(userUniv); i++;
                        }
                        else
                        {
                            // The exclusive upper bound makes this pick i or i+1.
                            int rndNum = UnityEngine.Random.Range(i, i + 2);
                            bracketL2UnivList.Add(bracketL1UnivList[rndNum]);
                            i++;
                        }
                    }
                    break;
                case 3:
                    bracketL3UnivList = new List<string>();
                    // Same pairing rule as level 2, applied to the level 2 list.
                    for (int i = 0; i < bracketL2UnivList.Count; i++)
                    {
                        if ((bracketL2UnivList[i] == userUniv) || (bracketL2UnivList[i + 1] == userUniv))
                        {
                            bracketL3UnivList.Add(userUniv); i++;
                        }
                        else
                        {
                            int rndNum = UnityEngine.Random.Range(i, i + 2);
                            bracketL3UnivList.Add(bracketL2UnivList[rndNum]);
                            i++;
                        }
                    }
                    break;
            }
        }

        #endregion

        #region MAP OPERATIONS

        /// <summary>
        /// Needs a level of 1 or more, since Stadium is indexed by level minus one.
        /// </summary>
        public void moveMapToActiveBracket()
        {
            Transform activeBracket = mZone.Stadium[currentBracketLevel-1].transform;
            Singleton<M2GManager>.Instance.m2gMapManager.moveMapToActiveBracket(activeBracket);
        }

        #endregion

        #region UNIVERSITY STADIUM

        /// <summary>
        /// Fills the bracket UI with universities.
        /// </summary>
        public void fillBracketUI()
        {
            // The logo bundle is fetched once and passed to each level filler.
            string univLogoAssetBundleKey = Singleton<DashboardManager>.Instance.dashboardInfo.AssetBundleData.UniversityLogos;
            AssetBundle bundle = Singleton<AssetBundleManager>.Instance.getAssetBundle(univLogoAssetBundleKey);

            // Fills from the highest unlocked level down; each filler also activates its stadium
            // and versus markers.
            if (currentBracketLevel >= 3)
                fillL3BracketUI(bundle);

            if(currentBracketLevel >= 2)
                fillL2BracketUI(bundle);

            if(currentBracketLevel >= 1)
                fillL1BracketUI(bundle);

            UniversityData data = Singleton<UIManager>.Instance.getUnivData<UniversityData>(univDataRetType.univInfoContainer_ID, Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserStats.selectedUniversityId);
            // A stadium's icons refresh only once the next level is unlocked: stadium 0 from level
            // 2, stadium 1 from level 3, and stadium 2 only after completion.
            if(currentBracketLevel >= 2)
            mZone.Stadium[0].GetComponent<M2GUnivPrefabManager>().refreshUnivIcons(data.id);
            if (currentBracketLevel >= 3)
            {
                mZone.Stadium[1].GetComponent<M2GUnivPrefabManager>().refreshUnivIcons(data.id);
                if (m2gCompleted)
                {
                    mZone.Stadium[2].GetComponent<M2GUnivPrefabManager>().refreshUnivIcons(data.id);
                }
            }
            // The map pans last, after the stadiums are active.
            moveMapToActiveBracket();
        }

        private void fillL1BracketUI(AssetBundle bundle)
        {
            int i;
            // Entry i goes into node i, so Level1Nodes needs at least as many nodes as the list
            // has entries.
            for (i = 0; i < BracketL1UnivList.Count; i++)
            {
                var data = Singleton<UIManager>.Instance.getUnivData<UniversityData>(univDataRetType.univInfoContainer_ID, BracketL1UnivList[i]);
                mZone.Level1Nodes[i].GetComponent<M2GBracketUnivManager>().setNodeValues(data, bundle);
            }
            //activating Levels Versus '-' signs
            for (i = 0; i < mZone.Level1Vs.Length; i++)
            {
                mZone.Level1Vs[i].SetActive(true);
            }
            //activating Stadium
            mZone.Stadium[0].SetActive(true);
            M2GMapData portionData = new M2GMapData();
            // Bracket map data for stadium index 0.
            portionData = Singleton<ItemsDataManager>.Instance.m2GData.returnM2GData<M2GMapData>(m2GDataRetType.m2gBracketDataType, 0, 0);
            //Login user contains the user profile data. Hence invoked.
            var loginUser = Singleton<UIManager>.Instance.getUnivData<UniversityData>(univDataRetType.univInfoContainer_ID, BracketL1UnivList[1]);
            mZone.Stadium[0].GetComponent<M2GUnivPrefabManager>().setNodeValues(0, loginUser, bundle, portionData);
            // Wins counted above the base. With 10 universities and 32 wins this is 2, which
            // setMatchStatus shows as two matches won at level 1.
            int offset = (Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserStats.M2GMatchesWon - (Singleton<M2GManager>.Instance.M2gUnivData.m2gUnivList.Length * 3));
            // oldNode true means that exactly 3 bracket wins sends the extra true flag with the
            // node's win state.
            setMatchStatus(mZone.Stadium[0].GetComponent<M2GUnivPrefabManager>(), offset, 1, true);
        }

        private void fillL2BracketUI(AssetBundle bundle)
        {
            int i;
            // Starts at index 1, so Level2Nodes[0] is not written here. The rest mirrors the level
            // 1 filler, using stadium 1 and a target of 6 bracket wins.
            for (i = 1; i < BracketL2UnivList.Count; i++)
            {
                var data = Singleton<UIManager>.Instance.getUnivData<UniversityData>(univDataRetType.univInfoContainer_ID, BracketL2UnivList[i]);
                mZone.Level2Nodes[i].GetComponent<M2GBracketUnivManager>().setNodeValues(data, bundle);
            }

            //activating Levels Versus '-' signs
            for (i = 0; i < mZone.level2Vs.Length; i++)
            {
                mZone.level2Vs[i].SetActive(true);
            }

            //activating Stadium
            mZone.Stadium[1].SetActive(true);

            M2GMapData portionData = new M2GMapData();
            portionData = Singleton<ItemsDataManager>.Instance.m2GData.returnM2GData<M2GMapData>(m2GDataRetType.m2gBracketDataType, 1, 0);
            //Login user contains the user profile data. Hence invoked.
            var loginUser = Singleton<UIManager>.Instance.getUnivData<UniversityData>(univDataRetType.univInfoContainer_ID, BracketL2UnivList[1]);
            mZone.Stadium[1].GetComponent<M2GUnivPrefabManager>().setNodeValues(1, loginUser, bundle, portionData);
            int offset = (Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserStats.M2GMatchesWon - (Singleton<M2GManager>.Instance.M2gUnivData.m2gUnivList.Length * 3));
            setMatchStatus(mZone.Stadium[1].GetComponent<M2GUnivPrefabManager>(),offset, 2, true);
        }

        private void fillL3BracketUI(AssetBundle bundle)
        {
            int i;
            // Starts at index 1 like the level 2 filler; this level has a single versus marker,
            // stadium 2 and a target of 9 bracket wins.
            for (i = 1; i < BracketL3UnivList.Count; i++)
            {
                var data = Singleton<UIManager>.Instance.getUnivData<UniversityData>(univDataRetType.univInfoContainer_ID, BracketL3UnivList[i]);
                mZone.Level3Nodes[i].GetComponent<M2GBracketUnivManager>().setNodeValues(data, bundle);
            }

            //activating Levels Versus '-' signs
            mZone.level3Vs.SetActive(true);

            //activating Stadium
            mZone.Stadium[2].SetActive(true);

            M2GMapData portionData = new M2GMapData();
            portionData = Singleton<ItemsDataManager>.Instance.m2GData.returnM2GData<M2GMapData>(m2GDataRetType.m2gBracketDataType, 2, 0);
            //Login user contains the user profile data. Hence invoked.
            var loginUser = Singleton<UIManager>.Instance.getUnivData<UniversityData>(univDataRetType.univInfoContainer_ID, BracketL3UnivList[1]);
            mZone.Stadium[2].GetComponent<M2GUnivPrefabManager>().setNodeValues(2, loginUser, bundle, portionData);
            int offset = (Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserStats.M2GMatchesWon - (Singleton<M2GManager>.Instance.M2gUnivData.m2gUnivList.Length * 3));
            // For example, base+7 wins gives an offset of 7, which is 3 × 3 − 2, so stadium 2
            // shows one match won.
            setMatchStatus(mZone.Stadium[2].GetComponent<M2GUnivPrefabManager>(), offset, 3, true);
        }

        /// <summary>
        /// Sets the match status. Called when the new L2 or L3 bracket is generated
        /// </summary>
        /// <param name="bracketMatchesWon">Bracket matches won.</param>
        /// <param name="bracketLevel">Bracket level.</param>
        /// <param name="nodeComplete">Node complete callback.</param>
        public void setNodeMatchStatus(int bracketMatchesWon, int bracketLevel, UnityAction nodeComplete = null)
        {
            // Passes oldNode as false, so on this path the extra flag that setMatchStatus adds at
            // an exact target is never set.
            setMatchStatus(mZone.Stadium[bracketLevel - 1].GetComponent<M2GUnivPrefabManager>(), bracketMatchesWon, bracketLevel, false, nodeComplete);
        }

        /// <summary>
        /// A level needs 3 × level bracket wins, and the three counts just below the target map to
        /// 0, 1 and 2. At level 2: 6 or more gives 3, 5 gives 2, 4 gives 1, 3 gives 0, and fewer
        /// gives −1. Only the win case forwards nodeComplete.
        /// </summary>
        private void setMatchStatus(M2GUnivPrefabManager node, int bracketMatchesWon, int bracketLevel, bool oldNode, UnityAction nodeComplete = null)
        {
            if (bracketMatchesWon >= (bracketLevel * 3))
            {
                //win node
                if (bracketMatchesWon == bracketLevel * 3 && oldNode != false)
                {
                    node.setMatchesStatus(3, nodeComplete, true);
                }
                else
                {
                    node.setMatchesStatus(3, nodeComplete);
                }

            }
            else if (bracketMatchesWon == bracketLevel * 3 - 1)
            {
                node.setMatchesStatus(2);
            }
            else if (bracketMatchesWon == bracketLevel * 3 - 2)
            {
                node.setMatchesStatus(1);
            }
            else if (bracketMatchesWon == bracketLevel * 3 - 3)
            {
                node.setMatchesStatus(0);
            }
            else
            {
                node.setMatchesStatus(-1);
            }
        }

        private void playSound()
        {
            // The bonus source loops while the mask animates; moveInBrackets turns looping off
            // after its completion callback.
            Singleton<GameAudioManager>.Instance.mZone.bonusAudioSource.loop = true;
            Singleton<GameAudioManager>.Instance.playInGameVfxSound(Resources.Load(GameConstants.M2G_MOVE_2_NEXT_NODE_PROGRESS) as AudioClip, 1f);
        }
        #endregion

        #region EXTENTION - KEEPING THIS FOR POSSIBLE TESTING ERRORS

        public void showProgressInBrackets(bool lerp, UnityAction onComplete)
        {
            // Wrapping onComplete in a lambda means moveInBrackets always gets a non-null callback
            // and clears the audio loop when it ends.
            StartCoroutine(moveInBrackets(lerp, () => onComplete()));
        }

        IEnumerator moveInBrackets(bool lerp, UnityAction onComplete)
        {
            // Target x scale per level: 3.54, 6.6 and 10.3 for levels 1–3, 13 once completed, and
            // 0 at level 0.
            float finalScale = 0;
            if (currentBracketLevel == 1)
            {
                finalScale = 3.54f;
            }
            else if (currentBracketLevel == 2)
            {
                finalScale = 6.6f;
            }
            else if (currentBracketLevel == 3)
            {
                finalScale = 10.3f;
            }
            // Completion overrides the per-level width.
            if(m2gCompleted)
                finalScale = 13;
            if(lerp)
            {
                float initialScale = mZone.maskForBrackets.transform.localScale.x;
                // Grows by 0.05 each frame, so 3.54 to 6.6 takes about 62 frames. A mask already
                // wider than the target skips the loop and is set straight to it.
                while(initialScale < finalScale)
                {
                    initialScale += 0.05f;
                    mZone.maskForBrackets.transform.localScale = new Vector3(initialScale, 1, 1);
                    yield return new WaitForEndOfFrame();
                }
                // Snaps to the exact target, since the last step can overshoot by up to 0.05.
                mZone.maskForBrackets.transform.localScale = new Vector3(finalScale, 1, 1);
            }
            else{
                mZone.maskForBrackets.transform.localScale = new Vector3(finalScale, 1, 1);
            }
            // The audio loop is cleared only when a callback is given.
            if (onComplete != null)
            {
                onComplete();
                Singleton<GameAudioManager>.Instance.mZone.bonusAudioSource.loop = false;
            }
        }

        private void onM2gCompletion()
        {
            // Plays the finishing music and opens the completion popup, centred on the game
            // canvas, with its ranking button wired to the popup's own listener. It then redraws
            // level 3, widens the mask to the completed width and refreshes the last stadium's
            // icons.
            string univLogoAssetBundleKey = Singleton<DashboardManager>.Instance.dashboardInfo.AssetBundleData.UniversityLogos;
            AssetBundle bundle = Singleton<AssetBundleManager>.Instance.getAssetBundle(univLogoAssetBundleKey);

            Singleton<GameAudioManager>.Instance.playGenericSound(Resources.Load(GameConstants.M2G_OVER_MUSIC) as AudioClip);
            GameObject popup = Instantiate(Singleton<UIManager>.Instance.gameUIManager.mZone.M2GGenericPopup, Singleton<UIManager>.Instance.gameUIManager.mZone.canvas, false) as GameObject;
            popup.transform.parent = Singleton<UIManager>.Instance.gameUIManager.mZone.canvas;
            popup.transform.localPosition = Vector3.zero;
            popup.GetComponent<M2GGenericPopupManager>().mZone.showM2GCompletePopUp();
             Button seeYourRankingButton = popup.GetComponent<M2GGenericPopupManager>().mZone.m2GCompleteHolder.seeYourRanking;
            seeYourRankingButton.onClick.AddListener(() => popup.GetComponent<M2GGenericPopupManager>().onClickListener());

            // Only level 3 is refilled, not through fillBracketUI, so the lower levels and the map
            // position stay as they are.
            fillL3BracketUI(bundle);
            showProgressInBrackets(true, () =>
            {
            });
            UniversityData data = Singleton<UIManager>.Instance.getUnivData<UniversityData>(univDataRetType.univInfoContainer_ID, Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserStats.selectedUniversityId);
            mZone.Stadium[2].GetComponent<M2GUnivPrefabManager>().refreshUnivIcons(data.id);
        }

        public void showBracketsPendingRewards(int rewardNode, int rewardingNode)
        {
            // Opens a reward popup on stadium rewardNode − rewardingNode, so 2 and 1 give stadium
            // 1. Nothing happens when rewardNode is the smaller, and claiming does nothing
            // further.
            if (rewardNode >= rewardingNode)
            {
                M2GMatchInfoManager matchInfo = mZone.Stadium[rewardNode - rewardingNode].GetComponent<M2GUnivPrefabManager>().createM2GNodePopUp();
                matchInfo.askUserToClaimReward(()=>{});
            }
        }

        #endregion

        #region ADDED FOR LEVEL XML PARSING

        public void generateUnivsListForM2GBracketL1()
        {
            // The same seven random picks plus the player's university as every other level 1 draw
            // in this class.
            generateL1UnivsListForM2GBracket(Singleton<M2GManager>.Instance.M2gUnivData.m2gUnivList, 7);
        }

        public void generateUnivsListForM2GBracketL2()
        {
            generateUnivsListForM2GBracket(2);
        }

        public void generateUnivsListForM2GBracketL3()
        {
            generateUnivsListForM2GBracket(3);
        }

        public void saveL1ToPrefs()
        {
            saveBracketUnivList(bracketL1UnivList, 1);
        }

        public void saveL2ToPrefs()
        {
            saveBracketUnivList(bracketL2UnivList, 2);
        }

        public void saveL3ToPrefs()
        {
            saveBracketUnivList(bracketL3UnivList, 3);
        }

        public void getL1FromPrefs()
        {
            // If nothing is saved, a new list is generated and saved, so after this call the list
            // is never null and a later enable reloads the same draw.
            string L1listString = PlayerPrefs.GetString(PrefsConsts.M2G_BRACKET_L1_LIST, string.Empty);
            if (L1listString.Length > 0)
            {
                string[] l1List = L1listString.Split(',');
                bracketL1UnivList = new List<string>();
                foreach (string s in l1List)
                {
                    bracketL1UnivList.Add(s);
                }
            }
            else if (currentBracketLevel == 1)
            {
                generateL1UnivsList();
            }
            if (bracketL1UnivList == null)
            {
                generateL1UnivsList();
            }
        }

        public void getL2FromPrefs()
        {
            // A missing level 2 list is paired down from the level 1 list, which must already be
            // loaded.
            string L2listString = PlayerPrefs.GetString(PrefsConsts.M2G_BRACKET_L2_LIST, string.Empty);
            if (L2listString.Length > 0)
            {
                string[] l2List = L2listString.Split(',');
                bracketL2UnivList = new List<string>();
                foreach (string s in l2List)
                {
                    bracketL2UnivList.Add(s);
                }
            }
            else if (currentBracketLevel == 2 && string.IsNullOrEmpty(L2listString))
            {
                generateL2UnivsList();
            }
            if (bracketL2UnivList == null)
            {
                generateL2UnivsList();
            }
        }

        public void getL3FromPrefs()
        {
            // A missing level 3 list is paired down from the level 2 list.
            string L3listString = PlayerPrefs.GetString(PrefsConsts.M2G_BRACKET_L3_LIST, string.Empty);
            if (L3listString.Length > 0)
            {
                string[] l3List = L3listString.Split(',');
                bracketL3UnivList = new List<string>();
                foreach (string s in l3List)
                {
                    bracketL3UnivList.Add(s);
                }
            }
            else if (currentBracketLevel == 3 && string.IsNullOrEmpty(L3listString))
            {
                generateL3UnivsList();
            }

            if (bracketL3UnivList == null)
            {
                generateL3UnivsList();
            }
        }

        private void generateL1UnivsList()
        {
            // Drawing and saving go together so the draw survives a restart.
            generateL1UnivsListForM2GBracket(Singleton<M2GManager>.Instance.M2gUnivData.m2gUnivList, 7);
            saveBracketUnivList(Singleton<M2GManager>.Instance.m2gBracketManager.BracketL1UnivList, 1);
        }

        private void generateL2UnivsList()
        {
            // Generates and saves through the bracket manager held by M2GManager, not through this
            // component directly.
            Singleton<M2GManager>.Instance.m2gBracketManager.generateUnivsListForM2GBracketL2();
            Singleton<M2GManager>.Instance.m2gBracketManager.saveL2ToPrefs();
        }

        private void generateL3UnivsList()
        {
            Singleton<M2GManager>.Instance.m2gBracketManager.generateUnivsListForM2GBracketL3();
            Singleton<M2GManager>.Instance.m2gBracketManager.saveL3ToPrefs();
        }

        public GameObject getPlayableNode()
        {
            // Valid only for levels 1–3.
            return mZone.Stadium[currentBracketLevel - 1];
        }

        public void resetM2GBrackets()
        {
            // Returns the bracket to its locked state: level 0, saved lists emptied, every node
            // and stadium reset, versus markers hidden and the mask collapsed. The loaders treat
            // the empty prefs strings as nothing saved.
            currentBracketLevel = 0;
            m2gCompleted = false;
            PlayerPrefs.SetString(PrefsConsts.M2G_BRACKET_L1_LIST, string.Empty);
            PlayerPrefs.SetString(PrefsConsts.M2G_BRACKET_L2_LIST, string.Empty);
            PlayerPrefs.SetString(PrefsConsts.M2G_BRACKET_L3_LIST, string.Empty);

            for (int i = 0; i < mZone.Level1Nodes.Length; i++)
            {
                mZone.Level1Nodes[i].GetComponent<M2GBracketUnivManager>().resetNode();
            }

            for (int i = 0; i < mZone.Level2Nodes.Length; i++)
            {
                mZone.Level2Nodes[i].GetComponent<M2GBracketUnivManager>().resetNode();
            }

            for (int i = 0; i < mZone.Level3Nodes.Length; i++)
            {
                mZone.Level3Nodes[i].GetComponent<M2GBracketUnivManager>().resetNode();
            }

            for (int i = 0; i < mZone.Stadium.Length; i++) {
                mZone.Stadium[i].GetComponent<M2GUnivPrefabManager>().resetM2GBracketStadium();
                mZone.Stadium[i].GetComponent<M2GUnivPrefabManager>().resetUnivNode();
            }

            mZone.setStadium(false);

            for (int i = 0; i < mZone.Level1Vs.Length; i++)
                mZone.Level1Vs[i].SetActive(false);

            for (int i = 0; i < mZone.level2Vs.Length; i++)
                mZone.level2Vs[i].SetActive(false);

            mZone.level3Vs.SetActive(false);
            // Zero x scale hides the whole bracket behind the mask until moveInBrackets widens it.
            mZone.maskForBrackets.transform.localScale = new Vector3(0, 1, 1);
        }

        #endregion
    }
}
