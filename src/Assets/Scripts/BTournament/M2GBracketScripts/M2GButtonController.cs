/*
 * Handles taps on the M2G entry button and sets the fill of its progress bar. On a tap, the
 * player's level from the dashboard profile is compared with the unlock level in the M2G item
 * data. Below that level, a locked popup is spawned and set up. Otherwise, if M2GManager holds no
 * university list, GameManager fetches one first, and fillM2GNodes then moves the UI from the home
 * screen to the M2G map. The sibling M2GButtonZone is looked up lazily and cached, and it supplies
 * the bar image that setXPBarFill writes to.
 */
using UnityEngine;
using UnityEngine.Events;
using com.quavovel.util;
using com.quavovel.bball.data;
using com.quavovel.bball.util;
using com.quavovel.bball.api;
using com.quavovel.bball.ui;
using com.quavovel.bball.play.manager;

namespace com.quavovel.bball.manager
{
    public class M2GButtonController : BMonoBehaviour
    {
        #region DECLARE_VARIABLES

        private M2GButtonZone _mZone = null;
        #endregion


        #region GET_SET_VARIABLES

        /*FUNCTION(S):    mzone
        TO GET M2GButtonZone class instance
        */
        public M2GButtonZone mzone
        {
            // Looks up the sibling M2GButtonZone on first read and reuses it after that; if the
            // GameObject has none, the field stays null and every read repeats GetComponent.
            get
            {
                if (_mZone == null) {
                    _mZone = GetComponent<M2GButtonZone>();
                }
                return _mZone;
            }
        }
        #endregion

        public void onClickM2GloryButton()
        {
            userStatsData userStats = Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserStats;
            // The comparison is >=, so with an unlock level of 5 a level-5 player gets in and a
            // level-4 player sees the locked popup; the same lookup with indexes 0, 0 is repeated
            // below for the popup text.
            if (userStats.Level >= Singleton<ItemsDataManager>.Instance.m2GData.returnM2GData<int>(m2GDataRetType.unlockLevel, 0, 0))
            {
                // Nodes are populated from the university list, so when it is missing fillM2GNodes
                // runs only inside the callback, after GameManager has fetched the list.
                if (Singleton<M2GManager>.Instance.M2gUnivData == null)
                {
                    BManager<GameManager>.Instance.getM2GUnivList(() =>
                    {
                        fillM2GNodes();
                    }); 
                }
                else
                {
                    fillM2GNodes();
                }
            }
            else
            {
                Singleton<GameAudioManager>.Instance.playCredTransferSound(Resources.Load(GameConstants.ItemSelect_Sound) as AudioClip);
				
				// The popup is created under the game UI canvas and then reparented to the main UI
				// canvas; its local position is zeroed so it sits at the origin of its new parent.
				GameObject lockedPopUp = Instantiate(Singleton<UIManager>.Instance.gameUIManager.mZone.M2GGenericPopup, Singleton<UIManager>.Instance.gameUIManager.mZone.canvas, false);
				lockedPopUp.transform.parent = Singleton<UIManager>.Instance.mZone.UICanvas.transform;
				lockedPopUp.transform.localPosition = Vector3.zero;
				// setPopupType(M2G_LOCKED) resets the holders, shows the unlock panel and writes
				// its fixed texts; the lines after it then hide the try-it button, show the locked
				// button and write the unlock level.
				lockedPopUp.GetComponent<M2GGenericPopupManager>().setPopupType(M2GPopupType.M2G_LOCKED);
				lockedPopUp.GetComponent<M2GGenericPopupManager>().mZone.unlockSpriteHolder.TryItButton.gameObject.SetActive(false);
				lockedPopUp.GetComponent<M2GGenericPopupManager>().mZone.unlockSpriteHolder.unLockedButton.gameObject.SetActive(true);
				lockedPopUp.GetComponent<M2GGenericPopupManager>().mZone.unlockSpriteHolder.unlockLevlText.text = "UNLOCKS AT LVL " + Singleton<ItemsDataManager>.Instance.m2GData.returnM2GData<int>(m2GDataRetType.unlockLevel, 0, 0);
				
				GoogleAnalyticsManager.Instance.LogScreen("M2G Locked PopUp");
            }
        }

        public void setXPBarFill(float value)
        {
            // The value is written straight to the BImage fill amount of the fill object, e.g. 0.5
            // for a half-filled bar.
            mzone.progressContainer.progressBarFill.GetComponent<BImage>().fillAmount = value;
        }

        /// <summary>
        /// Replaces the home UI with the M2G map. It closes the bottom panels, shows the stadium,
        /// hides the top zone, cred boost and home panels, activates and populates the map, shows
        /// the ticket meter and moves the top bar up.
        /// </summary>
        void fillM2GNodes()
        {
            // Every registered bottom-panel listener receives ToggleBottom.None before the map
            // opens.
            Singleton<AllListeners>.Instance.bottomPanelClickListener.ForEach(x => {
                x.onClickListener(ToggleBottom.None);
            });
            Singleton<M2GManager>.Instance.m2gBracketManager.mZone.setStadium(true);
            Singleton<GameAudioManager>.Instance.playCredTransferSound(Resources.Load(GameConstants.M2G_CLICKED_TAP_SOUND) as AudioClip);
            Singleton<UIManager>.Instance.gameUIManager.EnableTopZone(false);
            Singleton<UIManager>.Instance.removeCredBoostPrefab();
            // The map object is activated before resetM2GExceptUI and populateNodes are called on
            // it.
            Singleton<M2GManager>.Instance.m2gMapManager.gameObject.SetActive(true);
            // weekReset is a string flag and must equal "true" exactly. Only then is the map's M2G
            // state reset, with false, before the nodes are populated.
            if (Singleton<DashboardManager>.Instance.dashboardInfo.weekReset.Equals("true"))
            {
                Singleton<M2GManager>.Instance.m2gMapManager.resetM2GExceptUI(false);
            }
            Singleton<UIManager>.Instance.gameUIManager.SetActive(false);
			Singleton<UIManager>.Instance.enableNewHomeScreenPanel(false);
			BManager<ChallengeManager>.Instance.aroundTheWorldRuleManager.mode = AroundTheWorldMode.MARCH_TO_GLORY;
			Singleton<M2GManager>.Instance.m2gMapManager.populateNodes();
            Singleton<M2GManager>.Instance.m2gTicketManager.showMeter();

            Singleton<M2GManager>.Instance.moveTopBarToUp();
            // PlayerPrefs.GetInt returns 0 when BYM_SHOWN is unset, so the begin popup appears
            // until some code stores 1 (the locked popup's click handler does). The player must
            // also have won no M2G matches.
            if (PlayerPrefs.GetInt(PrefsConsts.BYM_SHOWN) == 0 && Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserStats.M2GMatchesWon < 1)
            {
                Singleton<M2GManager>.Instance.m2gMapManager.showBeginToMarchPopUp();
            }
            // With zero M2G wins a tournament sync is sent with false and 0, and its result string
            // is discarded.
            if (Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserStats.M2GMatchesWon == 0)
            {
                // initialize leaderboard list
                Singleton<DashboardManager>.Instance.syncTournament_M2G(false, 0, (string result) => {
                    // do nothing
                });
            }
        }
    }
}
