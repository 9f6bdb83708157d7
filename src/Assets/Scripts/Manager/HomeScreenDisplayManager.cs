/*
 * Drives the home screen's staged entrance and its play-button toggle. A DISP_HS_BG message to
 * onMsgEvent hides the court, hoop, avatar and both bars, then shows the main background and sets
 * a flag that Update uses to run the fade each frame. When both fades finish, afterFadeIn raises
 * more display messages that slide in the side bags, bars, crowd, chest slots and icons. Messages
 * reach the onMsgEvent switch through the listener registered in Awake and from this class's own
 * methods, and onPlayBtnClick switches between hiding home elements and returning home based on
 * playBtnStatus.
 */
using com.quavovel.bball.api;
using com.quavovel.bball.listener;
using com.quavovel.bball.play.manager;
using com.quavovel.bball.util;
using com.quavovel.bball.zones;
using com.quavovel.util;
using UnityEngine;
using UnityEngine.UI;
namespace com.quavovel.bball.manager
{
    public class HomeScreenDisplayManager : BMonoBehaviour, IHomeMsgEventListener, UIMsgEventListener
    {
        public HomeScreenMsgEvents currentEvent;
        /// <summary>
        /// Alpha values: fadeIn rises from 0 for the main background, while fadeOut falls from 1
        /// for the black overlay.
        /// </summary>
        float fadeIn = 0, fadeOut = 1;
        float bgColor = 1;
        bool fadeInHappening;
        bool fadeOutHappening = false;
        bool fadeTopImage = false;
        /// <summary>
        /// Seconds for a shadow fill to drain from 1 to 0; Update subtracts deltaTime/time each
        /// frame, so 1.2 removes about 0.83 of the fill per second.
        /// </summary>
        float time = 1.2f;
        public bool isShowModeClicked = true;
        internal bool shouldPlayBtnAnim;
        HomeScreenDisplayZone _mZone;
        private bool shouldPlayShadowAnim;
        /// <summary>
        /// Flipped on each onPlayBtnClick call; true means the next press hides the home elements,
        /// false means it returns home.
        /// </summary>
        public bool playBtnStatus = true;
        /// <summary>
        /// Looks up the HomeScreenDisplayZone on the same GameObject the first time it is read,
        /// then reuses the cached reference.
        /// </summary>
        public HomeScreenDisplayZone mZone
        {
            get
            {
                if (_mZone == null)
                {
                    _mZone = GetComponent<HomeScreenDisplayZone>();
                }
                return _mZone;
            }
        }
        void Awake()
        {
            // Registering here lets this instance receive home screen display messages; OnDestroy
            // removes it so the listener collection drops the destroyed object.
            Singleton<AllListeners>.Instance.Add<IHomeMsgEventListener>(Singleton<AllListeners>.Instance.homeScreenDisplayMsgsListener, this);
        }
        private void OnDestroy()
        {
            Singleton<AllListeners>.Instance.Remove<IHomeMsgEventListener>(Singleton<AllListeners>.Instance.homeScreenDisplayMsgsListener, this);
        }
        private void OnEnable()
        {
            // Hides the current 3D environment whenever the home screen becomes active.
            if (Singleton<EnvironmentManager>.Instance.currentEnvObj != null)
            {
                Singleton<EnvironmentManager>.Instance.currentEnvObj.SetActive(false);
            }
        }

        void Update()
        {
            // Steps are added per frame and not scaled by deltaTime, so the fade length depends on
            // frame rate. With fadingSpeed 0.1, both alphas move together for about 10 frames;
            // after fadeIn passes 1, only the overlay keeps fading until fadeOut drops below 0.
            if (fadeInHappening)
            {
                if (fadeIn <= 1)
                {
                    fadeIn += mZone.fadingSpeed;
                    mZone.mainBgholder.mObj.GetComponent<BImage>().color = new Color(bgColor, bgColor, bgColor, fadeIn);
                    if (fadeOut >= 0)
                    {
                        fadeOut -= mZone.fadingSpeed;
                        mZone.blackBg.color = new Color(bgColor, bgColor, bgColor, fadeOut);
                    }
                }
                else if (fadeOut >= 0)
                {
                    fadeOut -= mZone.fadingSpeed;
                    mZone.blackBg.color = new Color(bgColor, bgColor, bgColor, fadeOut);
                }
                else
                {
                    // fadeIn is reset so a later DISP_HS_BG fades from transparent again.
                    fadeInHappening = false;
                    fadeIn = 0;
                    BManager<ChallengeManager>.Instance.teamManager.mZone.userAvatar.SetActive(true);
                    // afterFadeIn is called by name through Invoke, so renaming that method would
                    // stop this call without a compile error.
                    Invoke("afterFadeIn", .5f);
                }
            }

            if (shouldPlayShadowAnim)
            {
                // Both shadow images lose fill at the rate set by time; the check below clears
                // shouldPlayBtnAnim once both are below zero.
                mZone.mainBgholder.shadowTop.GetComponent<Image>().fillAmount -= (1 / time) * Time.deltaTime;
                mZone.mainBgholder.shadowBottom.GetComponent<Image>().fillAmount -= (1 / time) * Time.deltaTime;
                if (mZone.mainBgholder.shadowTop.GetComponent<Image>().fillAmount < 0 && mZone.mainBgholder.shadowBottom.GetComponent<Image>().fillAmount < 0)
                    shouldPlayBtnAnim = false;
            }
        }
        public void afterFadeIn()
        {
            // The follow-up sequence runs only while currentEvent holds DISP_HS_BG.
            if (currentEvent == HomeScreenMsgEvents.DISP_HS_BG)
            {
                Singleton<GameAudioManager>.Instance.playHomeScreenCrowdMusic(GameConstants.FTUE_CROWD_CLIP);
                onMsgEvent(HomeScreenMsgEvents.DISP_SIDEBAG_BUTTONS);
                // DISP_BOTTOM_BAR also raises DISP_TOP_BAR, so this one call brings in both bars.
                onMsgEvent(HomeScreenMsgEvents.DISP_BOTTOM_BAR);
                onMsgEvent(HomeScreenMsgEvents.DISP_CROWD_BG);
                onMsgEvent(HomeScreenMsgEvents.DISP_CHEST_HOLDER);
                onMsgEvent(HomeScreenMsgEvents.DISP_HS_ICONS);
            }
        }

        public void playBallAnim()
        {
            // The first TweenPosition is the same one that playBallAnimPingPong re-enables; it is
            // stopped here before DISP_BALL_BG plays the ball tween.
            mZone.ballPanel.mObj.GetComponents<TweenPosition>()[0].enabled = false;
            onMsgEvent(HomeScreenMsgEvents.DISP_BALL_BG);
        }

        public void playBallAnimPingPong()
        {
            mZone.ballPanel.mObj.GetComponents<TweenPosition>()[0].enabled = true;
        }

        /// <summary>
        /// showGameModeStuffLater runs on every press. After that, the first press hides the home
        /// elements and later presses alternate with returning home through onHomeBtnClick(true).
        /// </summary>
        public void onPlayBtnClick()
        {
            BManager<GameManager>.Instance.isPWF = false;
            showGameModeStuffLater();
            if (playBtnStatus)
            {
                playBtnStatus = false;
                Singleton<UIManager>.Instance.gameUIManager.shouldPlayballAnim = true;
                // These tweens are played with false here and with true when onMsgEvent shows the
                // chest slots and side bags.
                mZone.TweenPosPlay(mZone.bagSlotContainer.slotTween, false);
                mZone.TweenPosPlay(mZone.freeBagHolder.bgTweenPos, false);
                mZone.playHolder.mObj.SetActive(false);
                Singleton<UIManager>.Instance.gameUIManager.mZone.bZone.animatingBottomBarText(false, false, false);
                Singleton<UIManager>.Instance.gameUIManager.mZone.bZone.reset();
                activateHomeIcon(playBtnStatus);
                mZone.shadowHomeScreen.SetActive(false);
            }
            else
            {
                playBtnStatus = true;
                Singleton<UIManager>.Instance.gameUIManager.onHomeBtnClick(playBtnStatus);
            }
        }


        public void showGameModeStuffLater()
        {
            Singleton<UIManager>.Instance.gameUIManager.mZone.infoPanel.newPlayPanel.SetActive(true);
            mZone.TweenPosPlay(Singleton<UIManager>.Instance.gameUIManager.mZone.infoPanel.newPlayPanel.GetComponent<TweenPosition>(), true);
        }

        public void showPlayButton()
        {
            onMsgEvent(HomeScreenMsgEvents.DISP_HS_PLAYBTN);
        }

        /// <summary>
        /// The body is empty; onPlayBtnClick passes it the updated playBtnStatus.
        /// </summary>
        public void activateHomeIcon(bool status)
        {
        }

        public void showShadowFillingEffect()
        {
            shouldPlayShadowAnim = true;
        }

        /// <summary>
        /// Holds the switch for home screen display messages; some cases raise other messages or
        /// start work that Update finishes.
        /// </summary>
        public void onMsgEvent(HomeScreenMsgEvents msg)
        {
            switch (msg)
            {
                // Everything except the main background is hidden first, and setting
                // fadeInHappening passes the fade over to Update.
                case HomeScreenMsgEvents.DISP_HS_BG:
                    mZone.tappableScreen.SetActive(true);
                    mZone.mainBgholder.shadowTop.SetActive(true);
                    mZone.mainBgholder.shadowBottom.SetActive(true);
                    Singleton<EnvironmentManager>.Instance.mZone.sharedHoopGameObject.SetActive(false);
                    mZone.topBar.mObj.SetActive(false);
                    mZone.bottomBar.mObj.SetActive(false);
                    Singleton<UIManager>.Instance.gameUIManager.showHideCourt(false);
                    BManager<ChallengeManager>.Instance.teamManager.mZone.userAvatar.SetActive(false);

                    mZone.setStateOfHolder(false);
                    mZone.mainBgholder.mObj.SetActive(true);
                    mZone.TweenScalePlay(mZone.mainBgholder.mObj.GetComponent<TweenScale>(), true);
                    fadeInHappening = true;
                    break;
                case HomeScreenMsgEvents.DISP_UNIV_LOGO:
                    break;
                case HomeScreenMsgEvents.DISP_SIDEBAG_BUTTONS:
                    mZone.freeBagHolder.mObj.SetActive(true);
                    mZone.TweenPosPlay(mZone.freeBagHolder.bgTweenPos, true);
                    break;
                case HomeScreenMsgEvents.DISP_BOTTOM_BAR:
                    mZone.bottomBar.mObj.SetActive(true);
                    mZone.TweenPosPlay(mZone.bottomBar.tweenBottom, true);
                    onMsgEvent(HomeScreenMsgEvents.DISP_TOP_BAR);
                    break;
                case HomeScreenMsgEvents.DISP_TOP_BAR:
                    mZone.topBar.mObj.SetActive(true);
                    mZone.TweenPosPlay(mZone.topBar.mObj.GetComponent<TweenPosition>(), true);
                    break;
                case HomeScreenMsgEvents.DISP_CHEST_HOLDER:
                    mZone.bagSlotContainer.mObj.SetActive(true);
                    mZone.TweenPosPlay(mZone.bagSlotContainer.slotTween, true);

                    break;
                case HomeScreenMsgEvents.DISP_CROWD_BG:
                    mZone.crowdHolder.mObj.SetActive(true);
                    mZone.TweenPosPlay(mZone.crowdHolder.bgTweenPos, true);
                    break;
                case HomeScreenMsgEvents.DISP_BALL_BG:
                    mZone.ballPanel.mObj.SetActive(true);
                    // The sprite comes from the ball id selected in the user's dashboard profile.
                    mZone.ballPanel.ballImage.sprite = Singleton<EnvironmentManager>.Instance.mZone.stashItemManager.getBallData(DashboardManager.Instance.dashboardInfo.UserProfileData.UserStats.SelectedBallId).ballSprite;
                    mZone.ballPanel.playTweenForBall(true);
                    break;
                case HomeScreenMsgEvents.DISP_HS_ICONS:
                    mZone.iconHolder.mObj.SetActive(true);
                    // Only the first TweenPosition on watchVideo is played once the icon holder is
                    // shown.
                    mZone.TweenPosPlay(mZone.iconHolder.watchVideo.GetComponents<TweenPosition>()[0], true);
                    break;
                case HomeScreenMsgEvents.DISP_SHADOW_EFFECT:
                    // The shadows are shown at their current fill before showShadowFillingEffect
                    // lets Update start draining them.
                    mZone.mainBgholder.shadowTop.SetActive(true);
                    mZone.mainBgholder.shadowBottom.SetActive(true);
                    mZone.shadowHomeScreen.SetActive(true);
                    showShadowFillingEffect();
                    break;
                case HomeScreenMsgEvents.DISP_HS_PLAYBTN:
                    Singleton<GameAudioManager>.Instance.playNewHsBgMusic(GameConstants.MAIN_BG_MUSIC);
                    // The popup step is scheduled through Unity's Invoke instead of being called
                    // directly.
                    Invoke("showPopUpsAfterLoading", 0f);
                    break;
                default:
                    break;
            }
        }
        public void showPopUpsAfterLoading()
        {
            // The tappable screen stays active while the popups are raised, and disableTapArea
            // turns it off one second later.
            mZone.tappableScreen.SetActive(true);
            // Pending level-up prizes are checked first, then FTUE UI, then the post-loading
            // popup.
            BManager<GameManager>.Instance.checkForRemainingLevelUpPrizes();
            BManager<GameManager>.Instance.showFtueUiStuff();
            BManager<GameManager>.Instance.showPopUpAfterLoading();
            Invoke("disableTapArea", 1f);
        }
        void disableTapArea()
        {
            mZone.tappableScreen.SetActive(false);
        }
        public void ShowGiftCounter(int counter)
        {
            // A positive count shows it on both the gift badge and the notifier; for example, 3
            // shows "3" on both. A zero or negative count hides both badges.
            if (counter > 0)
            {
                mZone.GiftCounterObj.SetActive(true);
                mZone.GiftCounterText.text = counter.ToString();
                Singleton<UIManager>.Instance.fbPWFUImanager.mZone.notifierObj.SetActive(true);
                Singleton<UIManager>.Instance.fbPWFUImanager.mZone.notifierText.text = counter.ToString();
            }
            else
            {
                mZone.GiftCounterObj.SetActive(false);
                Singleton<UIManager>.Instance.fbPWFUImanager.mZone.notifierObj.SetActive(false);
            }
        }
    }
}
