/*
 * Runs the coach, recruiter and ball-tip pop-ups of the tutorial flow, plus the related overlay
 * buttons and tutorial screen metrics. Each CoachMsgEvents value enters through onMsgEvent, which
 * stores it in currentEvent, plays a sound and starts SmoothLerp slide coroutines. The completion
 * callbacks read currentEvent when the slide finishes, not when it started, and chain to the next
 * step by broadcasting a new event to every coach listener, this instance included. Update fades
 * the shared background alpha while fadeInHappening or fadeOutHappening is set, and afterFadeIn or
 * afterFadeOut continues the sequence based on currentEvent. Button handlers therefore assign
 * currentEvent before starting a slide-out, so the matching callback branch runs.
 */
using UnityEngine;
using System.Collections.Generic;
using com.quavovel.bball.util;
using com.quavovel.bball.api;
using com.quavovel.bball.listener;
using com.quavovel.util;
using UnityEngine.UI;
using System;
using com.quavovel.bball.play.manager;
using com.quavovel.bball.Shop;
using com.quavovel.bball.ui;

namespace com.quavovel.bball.manager
{
    /// <summary>
    /// Registers itself as a coach-message and game-status listener in Awake. Events it broadcasts
    /// to AllListeners.Instance.coachMsgsListener therefore come back into its own onMsgEvent,
    /// along with any other registered listener.
    /// </summary>
    public class CoachMsgManager : BMonoBehaviour, ICoachMsgEventListener, IGameStatus, UIMsgEventListener
    {
        #region Public Variables
        /// <summary>
        /// State key for the whole sequence. onMsgEvent and several click handlers write it, and
        /// slide callbacks, afterFadeIn and afterFadeOut branch on it. A handler that changes it
        /// just before a slide-out decides which callback branch runs when the slide ends.
        /// </summary>
        public CoachMsgEvents currentEvent;
        #endregion

        #region Private Variables
        /// <summary>
        /// Current background alpha during a fade. fadeIn climbs from 0 past 1, and fadeOut falls
        /// from 1 below 0. If a fade-out starts while fadeOut is still 0 from Start, it ends after
        /// a single step.
        /// </summary>
        private float fadeIn = 0, fadeOut = 0;
        private bool fadeInHappening, fadeOutHappening;
        private CoachMsgZone _mZone = null;
        /// <summary>
        /// RGB value used for the background tint in Update. The ball-tip events set it to 0 so the
        /// background fades in black, and afterFadeOut sets it back to 1 (white, sprite shown
        /// unchanged).
        /// </summary>
        private float bgColor = 1f;
        private CoachMoods coachMood;
        /// <summary>
        /// Set by DONT_SHOW_SLIDEOUTANIM_COACH and consumed once by disableToastAfter3Baskets,
        /// which then skips the toast slide-out and starts the fade-in directly.
        /// </summary>
        private bool dontShowCoachMsgSlideOutAnimAfter3rdShot;
        /// <summary>
        /// True once the tutorial toast has finished sliding in and false after it has slid out.
        /// disableToastAfter3Baskets reads it.
        /// </summary>
        private bool coachMsgVisible;
        /// <summary>
        /// Holds the arena background bundle last fetched from AssetBundleManager. Several steps
        /// reuse this field before loading an ArenaBg sprite from it.
        /// </summary>
        private AssetBundle bundle;
        private GameObject arrow;
        public int practiceCount = 0;
        #endregion

        /// <summary>
        /// Lazily fetches the CoachMsgZone on this same GameObject and caches it. Because Unity's
        /// overloaded == treats a destroyed component as null, a destroyed zone is looked up again
        /// on the next access.
        /// </summary>
        public CoachMsgZone mZone
        { 
            get 
            {
                if (_mZone == null)
                {
                    _mZone = GetComponent<CoachMsgZone>();
                }
                return _mZone;
            }
        }

        /// <summary>
        /// Starts both fade values at 0. A fade-in therefore begins fully transparent.
        /// </summary>
        void Start()
        {
            fadeIn = fadeOut = 0;
        }

        /// <summary>
        /// Name most recently passed to DashboardManager.FTUE_Screen by sendFTURE_Metrics or
        /// sendBallUpgradeMetrics. It is used to drop an immediate repeat of the same screen name.
        /// </summary>
        string screenNameCache = string.Empty;
        /// <summary>
        /// Advances the background fades one step per frame by mZone.fadingSpeed. Example with a
        /// speed of 0.25: fadeIn goes 0.25, 0.5, 0.75, 1.0, 1.25 over five frames, since the check
        /// is made before adding. The sixth frame takes the else branch and calls afterFadeIn. The
        /// two flags are independent, so if both are set, both fades run in the same frame.
        /// </summary>
        void Update()
        {
            if (fadeInHappening)
            {
                if (fadeIn <= 1f)
                {
                    fadeIn += mZone.fadingSpeed;
                    mZone.BlackBg.color = new Color(bgColor, bgColor, bgColor, fadeIn);
                    // The claim-bag background copies the same alpha, but only while its object is
                    // active.
                    if (mZone.claimBag.mObj.activeSelf)
                    {
                        mZone.claimBag.blackBg.color = new Color(bgColor, bgColor, bgColor, fadeIn);
                    }
                }
                else
                {
                    // The flag is cleared and fadeIn is reset to 0 before afterFadeIn runs. A
                    // fade-in that afterFadeIn starts again therefore begins from transparent.
                    fadeInHappening = false;
                    fadeIn = 0;
                    afterFadeIn();
                }
            }
            if (fadeOutHappening)
            {

                // Mirror of the fade-in. Once fadeOut drops below 0, it is reset to 1 for the next
                // fade-out, and afterFadeOut hides the background and continues the sequence.
                if (fadeOut >= 0f)
                {
                    fadeOut -= mZone.fadingSpeed;
                    mZone.BlackBg.color = new Color(bgColor, bgColor, bgColor, fadeOut);
                    if (mZone.claimBag.mObj.activeSelf)
                    {
                        mZone.claimBag.blackBg.color = new Color(bgColor, bgColor, bgColor, fadeOut);
                    }
                }
                else
                {
                    fadeOutHappening = false;
                    fadeOut = 1f;
                    afterFadeOut();
                }
            }
        }

        #region Events
        /// <summary>
        /// Registration happens in Awake so the instance is already listening before any Start
        /// method elsewhere can broadcast a coach event.
        /// </summary>
        void Awake()
        {
            AllListeners.Instance.Add(AllListeners.Instance.coachMsgsListener, this);
            AllListeners.Instance.Add(AllListeners.Instance.gameStatusListeners, this);
        }

        /// <summary>
        /// Removes the instance from both listener lists, so later broadcasts do not reach a
        /// destroyed component.
        /// </summary>
        void OnDestroy()
        {
            AllListeners.Instance.Remove(AllListeners.Instance.coachMsgsListener, this);
            AllListeners.Instance.Remove(AllListeners.Instance.gameStatusListeners, this);
        }

       // Called when the game Starts
        public void OnGameStart()
        {
        }

        // Called when the game Ends
        public void OnGameEnd()
        {
        }

        // Called when the game Quits
        public void OnGameQuit()
        {
        }

        /// <summary>
        /// Central event dispatcher. It records msg as currentEvent first, and every later callback
        /// and fade completion branches on that value. Display events usually play the entry sound,
        /// set up the background and slide pieces in. Removal events play the exit sound and slide
        /// them out, and the reverse callbacks finish the transition.
        /// </summary>
        public void onMsgEvent(CoachMsgEvents msg)
        {
            currentEvent = msg;
            switch (msg)
            {
                case CoachMsgEvents.DISP_RECRUITER:
                    // The recruiter is not slid in here. This case starts a fade-in, and
                    // afterFadeIn slides the recruiter and its prompt in once the alpha passes 1
                    // while currentEvent is still DISP_RECRUITER.
                    GameAudioManager.Instance.playCoachSFXSound(Resources.Load<AudioClip>(GameConstants.COACH_ENTRY_SFX) as AudioClip);
                    fadeInHappening = true;
                    bundle = AssetBundleManager.Instance.getAssetBundle(DashboardManager.Instance.dashboardInfo.AssetBundleData.ArenaBgURL);
                    // Swaps the background image to the ArenaBg_3 sprite from the arena bundle
                    // before the background is shown.
                    mZone.BlackBg.GetComponent<Image>().sprite = bundle.LoadAsset<Sprite>("ArenaBg_" + 3);
                    mZone.BlackBg.SetActive(true);
                    sendFTURE_Metrics(GameConstants.FTUE_RECRUITER_SCREEN);

                    break;

                case CoachMsgEvents.REM_RECRUITER:
                    GameAudioManager.Instance.playSFXSound(Resources.Load<AudioClip>(GameConstants.COACH_EXIT_SFX) as AudioClip);
                    // The prompt's reverse callback is the step that broadcasts DISP_UNIVSCREEN to
                    // the tutorial listeners and hides the prompt box.
                    slideInOutRecruiter(true);
                    slideInOutRecruiterPrompt(true);
                    break;
               
                // No fade is started. The background is activated with whatever sprite and alpha
                // it already has, and the coach prompt callback writes the intro text.
                case CoachMsgEvents.DISP_COACH_INTRO:
                    GameAudioManager.Instance.playCoachSFXSound(Resources.Load<AudioClip>(GameConstants.COACH_ENTRY_SFX) as AudioClip);
                    sendFTURE_Metrics(GameConstants.FTUE_FIRST_COACH_SCREEN);
                    mZone.BlackBg.SetActive(true);
                    slideInOutCoach();
                    slideInOutCoachPrompt();                                        
                    break;
                // Only plays the exit sound. The intro slide-out itself is started by
                // onContinueClicked, which sets REM_COACH_INTRO before sliding.
                case CoachMsgEvents.REM_COACH_INTRO:
                    GameAudioManager.Instance.playSFXSound(Resources.Load<AudioClip>(GameConstants.COACH_EXIT_SFX) as AudioClip);
                    break;
                case CoachMsgEvents.DISP_COACH_TRY_OTHER_SHOOT_MODE:
                    GameAudioManager.Instance.playCoachSFXSound(Resources.Load<AudioClip>(GameConstants.COACH_ENTRY_SFX) as AudioClip);
                    bundle = AssetBundleManager.Instance.getAssetBundle(DashboardManager.Instance.dashboardInfo.AssetBundleData.ArenaBgURL);
                    mZone.BlackBg.GetComponent<Image>().sprite = bundle.LoadAsset<Sprite>("ArenaBg_" + 5);
                    mZone.BlackBg.SetActive(true);
                    slideInOutCoach();
                    slideInOutCoachPromptShootMode();
                    break;

                case CoachMsgEvents.REM_COACH_TRY_OTHER_SHOOT_MODE:
                    GameAudioManager.Instance.playSFXSound(Resources.Load<AudioClip>(GameConstants.COACH_EXIT_SFX) as AudioClip);
                    GameAudioManager.Instance.playSFXSound(Resources.Load<AudioClip>(GameConstants.COACH_EXIT_SFX) as AudioClip);
                    break;

                case CoachMsgEvents.DISP_COACH_SELECT_SHOOT_MODE:
                    GameAudioManager.Instance.playCoachSFXSound(Resources.Load<AudioClip>(GameConstants.COACH_ENTRY_SFX) as AudioClip);

                    bundle = AssetBundleManager.Instance.getAssetBundle(DashboardManager.Instance.dashboardInfo.AssetBundleData.ArenaBgURL);
                    mZone.BlackBg.GetComponent<Image>().sprite = bundle.LoadAsset<Sprite>("ArenaBg_" + 5);
                    mZone.BlackBg.SetActive(true);
                    slideInOutCoach();
                    slideInOutCoachPromptShootMode();
                    break;
                // Starts the three-basket drill: it crossfades the music, announces MAKE_3_BASKETS
                // to the tutorial listeners and slides the toast and its coach face in.
                case CoachMsgEvents.DISP_COACH_MAKE3:
                    GameAudioManager.Instance.crossFadeBackgroundMusic(GameConstants.FTUE_BG_MUSIC);
                    GameAudioManager.Instance.playBonuEarnedSound(Resources.Load<AudioClip>(GameConstants.COACH_ENTRY_SFX) as AudioClip);
                    // The description is cleared before showDescription. With empty text,
                    // showDescription skips the fade-out of the old message and fades straight
                    // into the new one.
                    mZone.ftueToast.description.GetComponent<Text>().text = string.Empty; 
                    showDescription(mZone.ftueToast.description, CoachMsgEvents.DISP_COACH_MAKE3);
                    AllListeners.Instance.tutEventsListener.ForEach((x) =>
                    {
                        x.onMsgEvent(TutEvents.MAKE_3_BASKETS);
                    });
                    slideInOutToast(false);
                    slideInOutToastCoach(false);
                    break;
                // Each miss case sends a metric through send3BasketMetrics, which prefixes the
                // name with the current shoot mode, and then swaps the toast text for the matching
                // correction.
                case CoachMsgEvents.DISP_COACH_LONG:
                    send3BasketMetrics(GameConstants.FTUE_MAKE_LONG_SHOT_MISS);
                    mZone.ftueToast.description.GetComponent<Text>().text = string.Empty;
                    showDescription(mZone.ftueToast.description, CoachMsgEvents.DISP_COACH_LONG);
                    changeMoodToastCoach(CoachMoods.ANGRY);
                    break;
                case CoachMsgEvents.DISP_COACH_SHORT:
                    send3BasketMetrics(GameConstants.FTUE_MAKE_SHORT_SHOT_MISS);
                    mZone.ftueToast.description.GetComponent<Text>().text = string.Empty;
                    showDescription(mZone.ftueToast.description, CoachMsgEvents.DISP_COACH_SHORT);
                    changeMoodToastCoach(CoachMoods.ANGRY);
                    break;
                case CoachMsgEvents.DISP_COACH_LEFT:
                    send3BasketMetrics(GameConstants.FTUE_MAKE_ALIGN_PHONE_MISS);
                    mZone.ftueToast.description.GetComponent<Text>().text = string.Empty;
                    showDescription(mZone.ftueToast.description, CoachMsgEvents.DISP_COACH_LEFT);
                    changeMoodToastCoach(CoachMoods.ANGRY);
                    break;
                case CoachMsgEvents.DISP_COACH_RIGHT:
                    send3BasketMetrics(GameConstants.FTUE_MAKE_ALIGN_PHONE_MISS);
                    mZone.ftueToast.description.GetComponent<Text>().text = string.Empty;
                    showDescription(mZone.ftueToast.description, CoachMsgEvents.DISP_COACH_RIGHT);
                    changeMoodToastCoach(CoachMoods.ANGRY);
                    break;
                case CoachMsgEvents.DISP_COACH_FIRSTSHOT:
                    mZone.ftueToast.description.GetComponent<Text>().text = string.Empty;
                    changeMoodToastCoach(CoachMoods.HAPPY);
                    showDescription(mZone.ftueToast.description, CoachMsgEvents.DISP_COACH_FIRSTSHOT);
                    break;
                // The text is not cleared here, so if the toast already shows a message,
                // showDescription fades it out before writing the backboard praise.
                case CoachMsgEvents.DISP_COACH_BBSHOT:
                    showDescription(mZone.ftueToast.description, CoachMsgEvents.DISP_COACH_BBSHOT);
                    break;
                case CoachMsgEvents.DISP_COACH_PERFECTSHOT:
                    mZone.ftueToast.description.GetComponent<Text>().text = string.Empty;
                    showDescription(mZone.ftueToast.description, CoachMsgEvents.DISP_COACH_PERFECTSHOT);
                    break;
                case CoachMsgEvents.DISP_COACH_SECSHOT:
                    changeMoodToastCoach(CoachMoods.HAPPY);
                    showDescription(mZone.ftueToast.description, CoachMsgEvents.DISP_COACH_SECSHOT);

                    break;
                // Sets coachMood so the next toast coach slide-in shows the happy face. It then
                // hands over to disableToastAfter3Baskets, which ends the drill.
                case CoachMsgEvents.DISP_COACH_THIRDSHOT:
                    coachMood = CoachMoods.HAPPY;
                    send3BasketMetrics(GameConstants.FTUE_MAKE_3BASKETS_3);
                    disableToastAfter3Baskets();
                    break;
                case CoachMsgEvents.DISP_COACH_ONFIRSTMISS:
                    mZone.ftueToast.description.GetComponent<Text>().text = string.Empty;
                    send3BasketMetrics(GameConstants.FTUE_MAKE_POWER_METER_MISS);
                    changeMoodToastCoach(CoachMoods.ANGRY);
                    showDescription(mZone.ftueToast.description, CoachMsgEvents.DISP_COACH_ONFIRSTMISS);
                    // Creates a pointer under the UI canvas. Because worldPositionStays is false,
                    // the localPosition below is relative to the canvas.
                    GameObject tempMi = GameObject.Instantiate<GameObject>(mZone.pointerMeterMiddle, UIManager.Instance.mZone.UICanvas.transform, false);
                    // Places the pointer on the side where the power meter sits. Left gives x =
                    // -345 rotated -90 degrees, right gives x = 345 rotated 90 degrees, and y is
                    // 534 in both cases.
                    if (UIManager.Instance.settingsManager.isPowerMeterLeft())
                    {
                        tempMi.transform.localPosition = new Vector3(-345f, 534f);
                        tempMi.transform.localRotation = Quaternion.Euler(0,0,-90);
                    }
                    else
                    {
                        tempMi.transform.localPosition = new Vector3(345f, 534f);
                        tempMi.transform.localRotation = Quaternion.Euler(0,0,90);
                    }

                    
                    break;

                // Shown after the drill, either through afterFadeIn or after the Later button.
                // Here the coach face becomes happy in slideInOutCoach, and the coach prompt
                // writes the pre-match line.
                case CoachMsgEvents.DISP_COACH_JUSTBEFOREFTR:
                    GameAudioManager.Instance.playBonuEarnedSound(Resources.Load<AudioClip>(GameConstants.COACH_ENTRY_SFX) as AudioClip);

                    bundle = AssetBundleManager.Instance.getAssetBundle(DashboardManager.Instance.dashboardInfo.AssetBundleData.ArenaBgURL);
                    mZone.BlackBg.GetComponent<Image>().sprite = bundle.LoadAsset<Sprite>("ArenaBg_" + 5);
                    mZone.BlackBg.SetActive(true);
                    slideInOutCoach();
                    slideInOutCoachPrompt();                                        
                    // Invoke looks up sendCoachMsgMetrics by name one second later. Renaming that
                    // method without changing this string stops the metric from being sent.
                    Invoke("sendCoachMsgMetrics", 1f);
                    BManager<ChallengeManager>.Instance.uiAvatarRuleManager.setAvatarMainMenu();

                    break;
                // Slides the toast and its coach out. With currentEvent set to
                // INTERRUPT_COACH_MAKE3, the coach slide callback clears the text and broadcasts
                // DISP_HAND_TUT.
                case CoachMsgEvents.INTERRUPT_COACH_MAKE3:
                    GameAudioManager.Instance.playBonuEarnedSound(Resources.Load<AudioClip>(GameConstants.COACH_EXIT_SFX) as AudioClip);
                    slideInOutToastCoach(true);
                    slideInOutToast(true);
                    break;
                case CoachMsgEvents.DISP_COACH_BBSHOT_FIRSTSECOND_FAIL:
                    showDescription(mZone.ftueToast.description, CoachMsgEvents.DISP_COACH_BBSHOT_FIRSTSECOND_FAIL);
                    break;
                // Slides the toast and coach back in after an interruption, without changing the
                // description text.
                case CoachMsgEvents.BACK_TO_COACH_MAKE3:
                    slideInOutToastCoach(false);
                    slideInOutToast(false);
                    break;
                // Ends the drill. When the toast slide-out finishes with currentEvent still
                // REM_COACH_MAKE3, its callback starts a fade-in, and afterFadeIn then moves on to
                // DISP_COACH_JUSTBEFOREFTR.
                case CoachMsgEvents.REM_COACH_MAKE3:
                    GameAudioManager.Instance.playBonuEarnedSound(Resources.Load<AudioClip>(GameConstants.COACH_EXIT_SFX) as AudioClip);
                    slideInOutToastCoach(true);
                    slideInOutToast(true);
                    break;
                // Hides the dark background and shows the blur layer with the Visit Shop prompt.
                // afterFadeIn has a branch for this event, but it only runs if some fade-in
                // completes while this is the current event.
                case CoachMsgEvents.DISP_COACH_CLAIMBAG:
                    mZone.BlackBg.SetActive(false);
                    GameAudioManager.Instance.playCoachSFXSound(Resources.Load<AudioClip>(GameConstants.COACH_ENTRY_SFX) as AudioClip);
                    UIManager.Instance.gameUIManager.mZone.bZone.SetActive(true);
                    sendFTURE_Metrics(GameConstants.FTUE_COACH_MESSAGE_4, true);
                    mZone.blurUI.BlurImg.SetActive(true);
                    mZone.blurUI.VisitShop.SetActive(true);
                    break;
                // Slides the newer claim-bag message and coach out. The afterFadeOut branch for
                // this event runs only if a fade-out later completes while it is still current.
                case CoachMsgEvents.REM_COACH_CLAIMBAG:
                    GameAudioManager.Instance.playSFXSound(Resources.Load<AudioClip>(GameConstants.COACH_EXIT_SFX) as AudioClip);
                    slideInOutToastClaimBgNew(true);
                    slideInOutToastCoachClaimBgNew(true);
                    break;
                // Clears the tip text first so that, when the toast slide-in finishes,
                // showDescription fades straight into the upgrade message.
                case CoachMsgEvents.DISP_COACH_UPGRADEBALL:
                    GameAudioManager.Instance.playCoachSFXSound(Resources.Load<AudioClip>(GameConstants.COACH_ENTRY_SFX) as AudioClip);
                    mZone.ballUpgradeTip.description.GetComponent<Text>().text = string.Empty;
                    slideInOutToastCoachInStash(false, mZone.ballUpgradeTip);
                    slideInOutToastInStash(false, mZone.ballUpgradeTip, CoachMsgEvents.DISP_COACH_UPGRADEBALL);
                    break;
                // The toast callback still calls showDescription with REM_COACH_UPGRADEBALL.
                // changeMessage has no case for that event, so the description ends up set to
                // null.
                case CoachMsgEvents.REM_COACH_UPGRADEBALL:
                    GameAudioManager.Instance.playSFXSound(Resources.Load<AudioClip>(GameConstants.COACH_EXIT_SFX) as AudioClip);
                    slideInOutToastCoachInStash(true, mZone.ballUpgradeTip);
                    slideInOutToastInStash(true, mZone.ballUpgradeTip, CoachMsgEvents.REM_COACH_UPGRADEBALL);
                    mZone.ballUpgradeTip.description.GetComponent<Text>().text = string.Empty;
                    break;
                // Turns on the stash tip's own dark layer. It is turned off 0.35 seconds after the
                // coach slide-out completes, through disableStashTip.
                case CoachMsgEvents.DISP_COACH_STASH_TIP:
                    GameAudioManager.Instance.playCoachSFXSound(Resources.Load<AudioClip>(GameConstants.COACH_ENTRY_SFX) as AudioClip);
                    mZone.stashTip.blackbg.SetActive(true);
                    slideInOutToastCoachInStash(false, mZone.stashTip);
                    slideInOutToastInStash(false, mZone.stashTip, CoachMsgEvents.DISP_COACH_STASH_TIP);
                    mZone.stashTip.description.GetComponent<Text>().text = string.Empty;
                    break;
                case CoachMsgEvents.REM_COACH_STASH_TIP:
                    GameAudioManager.Instance.playSFXSound(Resources.Load<AudioClip>(GameConstants.COACH_EXIT_SFX) as AudioClip);
                    slideInOutToastCoachInStash(true, mZone.stashTip);
                    slideInOutToastInStash(true, mZone.stashTip, CoachMsgEvents.REM_COACH_STASH_TIP);
                    break;
                // Shows the cred boost tip by toggling objects directly, without slides or
                // showDescription. REM_COACH_CREDBOOST reverses each toggle.
                case CoachMsgEvents.DISP_COACH_CREDBOOST:
                    GameAudioManager.Instance.playCoachSFXSound(Resources.Load<AudioClip>(GameConstants.COACH_ENTRY_SFX) as AudioClip);
                    UIManager.Instance.gameUIManager.mZone.ftueCoachMessages.SetActive(true);
                    mZone.claimBagCoachMessage.SetActive(true);
                    UIManager.Instance.gameUIManager.mZone.credBoostImage.SetActive(false);
                    mZone.credBoost.blackBg.SetActive(true);
                    mZone.credBoost.claimBg_blackBg.SetActive(false);
                    mZone.credBoost.description.GetComponent<Text>().text = string.Empty;
                    break;
                case CoachMsgEvents.REM_COACH_CREDBOOST:
                    GameAudioManager.Instance.playSFXSound(Resources.Load<AudioClip>(GameConstants.COACH_EXIT_SFX) as AudioClip);
                    mZone.credBoost.claimBg_blackBg.SetActive(true);
                    mZone.claimBagCoachMessage.SetActive(false);
                    mZone.credBoost.description.GetComponent<Text>().text = string.Empty;
                    UIManager.Instance.gameUIManager.mZone.ftueCoachMessages.SetActive(false);
                    UIManager.Instance.gameUIManager.mZone.credBoostImage.SetActive(true);
                    mZone.credBoost.blackBg.SetActive(false);
                    break;
                // The prompt callback writes the end-of-match line. On the matching REM event, the
                // same callback runs again after the slide-out and rewrites it.
                case CoachMsgEvents.DISP_COACHMSG_FIRSTMATCH_GAMEEND:
                    GameAudioManager.Instance.playCoachSFXSound(Resources.Load<AudioClip>(GameConstants.COACH_ENTRY_SFX) as AudioClip);
                    slideInOutCoachFtueGameEnd();
                    slideInOutFtueGameEndPrompt();
                    break;
                case CoachMsgEvents.REM_COACHMSG_FIRSTMATCH_GAMEEND:
                    slideInOutCoachFtueGameEnd(true);
                    slideInOutFtueGameEndPrompt(true);
                    break;
                // Sets both the blur layer and the dark background to the ArenaBg_5 sprite at full
                // opaque white. Unlike the other display cases, no entry sound is played.
                case CoachMsgEvents.DISP_COACHMSG_LEVELUP:
                    bundle = AssetBundleManager.Instance.getAssetBundle(DashboardManager.Instance.dashboardInfo.AssetBundleData.ArenaBgURL);
                    mZone.blurUI.BlurImg.GetComponent<Image>().sprite = bundle.LoadAsset<Sprite>("ArenaBg_" + 5);
                    mZone.blurUI.BlurImg.GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
                    mZone.BlackBg.SetActive(true);
                    mZone.BlackBg.GetComponent<Image>().sprite = bundle.LoadAsset<Sprite>("ArenaBg_" + 5);
                    mZone.BlackBg.GetComponent<BImage>().color = new Color(1f, 1f, 1f, 1f);
                    slideInOutCoach();
                    slideInOutCoachPrompt();
                    sendFTURE_Metrics(GameConstants.FTUE_COACH_MESSAGE_3, true);
                    break;
                // Also reachable when onContinueClicked has already set REM_COACHMSG_LEVELUP. In
                // both paths, slideInOutCoach's level-up branch goes home and shows the shootout
                // button when the slide-out ends.
                case CoachMsgEvents.REM_COACHMSG_LEVELUP:
                    GameAudioManager.Instance.playSFXSound(Resources.Load<AudioClip>(GameConstants.COACH_EXIT_SFX) as AudioClip);
                    slideInOutCoach(true);
                    slideInOutCoachPrompt(true);
                    break;
                case CoachMsgEvents.DONT_SHOW_SLIDEOUTANIM_COACH:
                    dontShowCoachMsgSlideOutAnimAfter3rdShot = true;
                    break;


                #region balls coach message

                // The four court-tip cases are identical. bgColor 0 makes the background fade in
                // black, and the prompt picks its text from currentEvent, which is passed through
                // as msgEvent.
                case CoachMsgEvents.DISP_COACH_BALL_STREET:
                    bgColor = 0f;
                    mZone.BlackBg.SetActive(true);
                    fadeInHappening = true;
                    slideInOutBallCoach();
                    slideInOutBallCoachPrompt(false, this.currentEvent);
                    break;
                case CoachMsgEvents.DISP_COACH_BALL_TRYOUT:
                    bgColor = 0f;
                    mZone.BlackBg.SetActive(true);
                    fadeInHappening = true;
                    slideInOutBallCoach();
                    slideInOutBallCoachPrompt(false, this.currentEvent);
                    break;
                case CoachMsgEvents.DISP_COACH_BALL_GYM:
                    bgColor = 0f;
                    mZone.BlackBg.SetActive(true);
                    fadeInHappening = true;
                    slideInOutBallCoach();
                    slideInOutBallCoachPrompt(false, this.currentEvent);
                    break;
                case CoachMsgEvents.DISP_COACH_BALL_SCRIMMAGE:
                    bgColor = 0f;
                    mZone.BlackBg.SetActive(true);
                    fadeInHappening = true;
                    slideInOutBallCoach();
                    slideInOutBallCoachPrompt(false, this.currentEvent);
                    break;
                // The two upgrade tips use a different prompt, which also chooses which buttons
                // (Later/Stash or No Thanks/Shop) are visible.
                case CoachMsgEvents.DISP_COACH_BALL_STASH_UPGRADE:
                    bgColor = 0f;
                    mZone.BlackBg.SetActive(true);
                    fadeInHappening = true;
                    slideInOutBallCoach();
                    slideInOutBallUpgradeCoachPrompt(false, this.currentEvent);
                    break;
                case CoachMsgEvents.DISP_COACH_BALL_SHOP_UPGRADE:
                    bgColor = 0f;
                    mZone.BlackBg.SetActive(true);
                    fadeInHappening = true;
                    slideInOutBallCoach();
                    slideInOutBallUpgradeCoachPrompt(false, this.currentEvent);
                    break;
                #endregion

                // Any event without its own case writes this fixed text straight into the toast
                // description, with no fade and no alignment change.
                default:
                    mZone.ftueToast.description.GetComponent<Text>().text = "TOO FAST";
                    break;
            }
        }

        /// <summary>
        /// Maps an event to its message and writes it into obj's Text. An event with no case leaves
        /// text null. Alignment depends on length: more than 25 characters is left-aligned,
        /// otherwise centred. "GOOD SHOT" (9 characters) is centred, and the intro line is
        /// left-aligned. Rich-text color tags count toward the 25.
        /// </summary>
        private void changeMessage(GameObject obj, CoachMsgEvents msg)
        {
            string text = null;
            switch (msg)
            {
                case CoachMsgEvents.DISP_RECRUITER:
                    text = "THAT LAST SHOT WAS LEGENDARY!\nEVERY COLLEGE RECRUITER IS AFTER YOU.\n\nWHO WILL YOU PICK?";
                    // Side effect of showing the recruiter text: the university screen is
                    // activated every time this message is written, including when the recruiter
                    // prompt slides out.
                    UIManager.Instance.gameUIManager.universityManager.mZone.UniversityScreen.SetActive(true);
                    break;

                case CoachMsgEvents.DISP_COACH_INTRO:
                    text = "ANOTHER HIGHSCHOOL STAR WHO THINKS THEY’LL BE ALL-AMERICAN? \nI’VE HEARD THAT BEFORE.\n\nALRIGHT....LET’S SEE WHAT YOU GOT.";
                    break;
                case CoachMsgEvents.DISP_COACH_JUSTBEFOREFTR:
                    text = "\nGREAT,\nLET'S SEE WHAT YOU GOT IN A REAL GAME!\n\n";
                    break;
                case CoachMsgEvents.DISP_COACH_TRY_OTHER_SHOOT_MODE:
                    // ENABLED_SHOOT_MODE is stored as the string form of the ShootMode integer.
                    // When it differs from Swipe's string, the coach suggests swiping, otherwise
                    // flicking.
                    string shootMode = (DashboardManager.Instance.dashboardInfo.UserProfileData.UserStats.ENABLED_SHOOT_MODE).CompareTo((int)ShootMode.Swipe + string.Empty) != 0 ? " SWIPING WITH YOUR FINGER" : "FLICKING YOUR PHONE";
                    text = "YOU CAN ALSO PLAY BY " + shootMode + " TO SHOOT.";
                    break;

                case CoachMsgEvents.DISP_COACH_MAKE3:
                    text = "MAKE 3 BASKETS";
                    break;
                case CoachMsgEvents.DISP_COACHMSG_FIRSTMATCH_GAMEEND:
                    text = "NICE GAME, WELL PLAYED.\nHIT NEW MATCH AND KEEP GOIN.";
                    break;
                case CoachMsgEvents.DISP_COACHMSG_LEVELUP:
                    text = "NOT BAD,\nKEEP PLAYING AND YOU’LL MAKE TRYOUTS IN NO TIME.";
                    break;
                case CoachMsgEvents.DISP_COACH_LONG:
                    text = "TOO FAST";
                    break;
                case CoachMsgEvents.DISP_COACH_SHORT:
                    text = "TOO SLOW";
                    break;
                case CoachMsgEvents.DISP_COACH_LEFT:
                    text = DashboardManager.Instance.dashboardInfo.isSwipeModeEnabled() ? "STRAIGHTEN OUT,SWIPE STRAIGHT UP AND DOWN." : "STRAIGHTEN OUT,HOLD THE PHONE STRAIGHT UP AND DOWN.";
                    break;
                case CoachMsgEvents.DISP_COACH_RIGHT:
                    text = DashboardManager.Instance.dashboardInfo.isSwipeModeEnabled() ? "STRAIGHTEN OUT,SWIPE STRAIGHT UP AND DOWN." : "STRAIGHTEN OUT,HOLD THE PHONE STRAIGHT UP AND DOWN.";
                    break;
                case CoachMsgEvents.DISP_COACH_FIRSTSHOT:
                    text = "GOOD SHOT";
                    break;
                case CoachMsgEvents.DISP_COACH_BBSHOT:
                    text = "GOOD USE OF THE BACKBOARD!";
                    break;

                case CoachMsgEvents.DISP_COACH_PERFECTSHOT:
                    text = "WELL WELL, LOOKS LIKE WE'VE GOT A NATURAL!";
                    break;

                case CoachMsgEvents.DISP_COACH_SECSHOT:
                    text = "NOW WE'RE COOKIN.";
                    break;

                case CoachMsgEvents.DISP_COACH_BBSHOT_FIRSTSECOND_FAIL:
                    text = DashboardManager.Instance.dashboardInfo.isSwipeModeEnabled() ? "NICE! YOU'VE EARNED A BOOST. TAP THE BUTTON TO FLAME ON AND GET DOUBLE POINTS" : "NICE! YOU'VE EARNED A BOOST. TAP THE BUTTON TO FLAME ON AND GET DOUBLE POINTS";
                    break;
                case CoachMsgEvents.DISP_COACH_THIRDSHOT:
                    text = "NOT BAD KID, NOT BAD AT ALL.";
                    // Writing the third-shot text also schedules disableToastAfter3Baskets 1.5
                    // seconds later, by method name.
                    Invoke("disableToastAfter3Baskets", 1.5f);
                    break;

                case CoachMsgEvents.DISP_COACH_ONFIRSTMISS:
                    text = DashboardManager.Instance.dashboardInfo.isSwipeModeEnabled() ? "THE POWER OF YOUR SHOT IS SHOWN IN YELLOW ON THE POWER BAR, TRY AND HIT THE RED LINE." : "THE SPEED OF YOUR FLICK IS SHOWN IN YELLOW ON THE POWER BAR, TRY AND HIT THE RED LINE.";
                    break;

                case CoachMsgEvents.DISP_COACH_SELECT_SHOOT_MODE:
                    text = "SO, WHICH CONTROL WOULD YOU LIKE TO USE?";
                    break;
                case CoachMsgEvents.DISP_COACH_CLAIMBAG:
                    text = "YOU GOT HEART. I PUT A BAG OF GEAR FOR YOU IN THE SHOP.";
                    break;
                case CoachMsgEvents.DISP_COACH_UPGRADEBALL:
                    text = "UPGRADING YOUR BALL WILL ALLOW YOU TO SHOOT FASTER, INCREASE YOUR ACCURACY, AND SPEED UP YOUR STREAK METER, MEANING YOU CATCH FIRE FASTER.\n";
                    break;
                case CoachMsgEvents.DISP_COACH_STASH_TIP:
                    text = "YOU'VE GOT YOUR CHOICE OF 5 BALLS. THEY ALL BEHAVE A BIT DIFFERENTLY. AN MVP WOULD KNOW HOW TO USE ALL OF THEM.\n\nPLAY HARD...";
                    break;
                case CoachMsgEvents.DISP_COACH_BALL_STREET:
                    // The color tags are Unity rich-text markup. mZone.currentBallName is inserted
                    // between them, so the ball name must be set on the zone before the tip is
                    // shown.
                    text = "IF YOU CAN MAKE SHOTS IN THE STREET PRETTY WELL, THE <color=yellow>" + mZone.currentBallName + "</color> MAY BE OVER KILL. GIVE THE <color=yellow>FAST BREAK</color> A TRY HERE. IT'S REALLY FAST AND YOU WILL BE ABLE TO SCORE HIGHER.";
                    break;
                case CoachMsgEvents.DISP_COACH_BALL_TRYOUT:
                    text = "HERE I SEE YOU ARE USING THE <color=yellow>" + mZone.currentBallName + "</color>, YOU MIGHT GIVE THE <color=yellow>MONEY BALL</color> A TRY HERE. IT'S GOT GREAT BOOST AND ON A COURT LIKE THIS YOU CAN EARN DOUBLE POINTS WHILE YOU ARE ON FIRE.";
                    break;

                case CoachMsgEvents.DISP_COACH_BALL_GYM:
                    text = "THIS COURT AS A TON OF LONG SHORT IN IT. <color=yellow>" + mZone.currentBallName + "</color> MAY NOT BE THE BEST CHOICE HERE. I'D RECOMMEND THE <color=yellow>SHARP SHOOTER</color> TO KEEP YOUR CONSISTENCY UP, AND FIND YOU MORE SUCCESS.";
                    break;

                case CoachMsgEvents.DISP_COACH_BALL_SCRIMMAGE:
                    text = "YOU MAY LIKE THE <color=yellow>" + mZone.currentBallName + "</color>. BUT THIS COURT HAS GOT A LITTLE BIT OF EVERYTHING AND THE <color=yellow>ALL-AROUND</color> HAS GOT YOU COVERED. A BALANCED APPROACH IS GENERALLY THE BEST APPROACH.";
                    break;

                case CoachMsgEvents.DISP_COACH_BALL_STASH_UPGRADE:
                    text = "HEY! YOUR CURRENT BALL IS READY TO UPGRADE! NO WONDER YOU'RE GETTING CRUSHED OUT THERE. HEAD TO THE STASH TO UPGRADE IT!";
                    break;

                case CoachMsgEvents.DISP_COACH_BALL_SHOP_UPGRADE:
                    // Builds the ball label from the zone's level number and name, for example
                    // "LVL 2-" followed by the name.
                    text = "I THINK YOU'VE GRADUATED FROM THAT <color=yellow>LVL " + mZone.currentBallLevelInt + "-" + mZone.currentBallName + "</color>. IT'S NOT REALLY AT YOUR LEVEL ANY MORE. HEAD TO SHOP AND GET SOME BAGS TO UPGRADE IT.";
                    break;
            }
            obj.GetComponent<Text>().text = text;
            if (obj.GetComponent<Text>().text != null && obj.GetComponent<Text>().text.Length > 25)
            {
                obj.GetComponent<Text>().alignment = TextAnchor.MiddleLeft;
            }
            else
            {
                obj.GetComponent<Text>().alignment = TextAnchor.MiddleCenter;
            }
        }

        /// <summary>
        /// Writes a message with or without a fade, depending on whether obj has a FadeInOutText.
        /// If it does and the current text is non-blank, it fades out, swaps the text, then fades
        /// in. If the text is blank, it swaps and fades in. Without the component, the swap is
        /// immediate. The coroutines run on this MonoBehaviour, so deactivating its GameObject
        /// stops them.
        /// </summary>
        public void showDescription(GameObject obj, CoachMsgEvents msg)
        {
            if (obj.GetComponent<FadeInOutText>() != null)
            {
                if (obj.GetComponent<Text>().text.Trim().Length > 0)
                {
                    StartCoroutine(obj.GetComponent<FadeInOutText>().startFadeOut(()=>
                    {
                        changeMessage(obj, msg);
                        StartCoroutine(obj.GetComponent<FadeInOutText>().startFadeIn(()=>
                        {
                        }));
                    }));
                }
                else
                {
                    changeMessage(obj, msg);
                    StartCoroutine(obj.GetComponent<FadeInOutText>().startFadeIn(()=>
                    {
                    }));
                }
            }
            else
            {
                changeMessage(obj, msg);
            }
        }

        /// <summary>
        /// Fetches the arena bundle and puts its ArenaBg_5 sprite on the blur image.
        /// </summary>
        void loadArena5Bg()
        {
            bundle = AssetBundleManager.Instance.getAssetBundle(DashboardManager.Instance.dashboardInfo.AssetBundleData.ArenaBgURL);
            mZone.blurUI.BlurImg.GetComponent<Image>().sprite = bundle.LoadAsset<Sprite>("ArenaBg_" + 5);
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Handles the Continue button according to the event currently on screen. Events not
        /// listed fall through with only the click sound. Where a slide-out should trigger a
        /// follow-up, currentEvent is switched to the matching REM value first, because the slide
        /// callbacks test it.
        /// </summary>
        public void onContinueClicked()
        {
            GameAudioManager.Instance.playCredTransferSound(Resources.Load<AudioClip>(GameConstants.M2G_MOVE_2_NEXT_LEVEL_NODE) as AudioClip);
            switch (currentEvent)
            {
                case CoachMsgEvents.DISP_RECRUITER:
                    // Broadcasts rather than calling the slide methods directly, so every coach
                    // listener, this one included, receives REM_RECRUITER.
                    AllListeners.Instance.coachMsgsListener.ForEach((x) =>
                    {
                        x.onMsgEvent(CoachMsgEvents.REM_RECRUITER);
                    });
                    break;
                case CoachMsgEvents.REM_RECRUITER:
                    break;


                case CoachMsgEvents.DISP_COACH_INTRO:
                    // With REM_COACH_INTRO current, the coach slide-out callback starts a
                    // fade-out, and afterFadeOut then broadcasts DISP_COACH_MAKE3.
                    currentEvent = CoachMsgEvents.REM_COACH_INTRO;
                    slideInOutCoach(true);
                    slideInOutCoachPrompt(true);
                    break;
                case CoachMsgEvents.DISP_COACH_TRY_OTHER_SHOOT_MODE:
                    // Flips the enabled mode. If it is currently not Swipe, the result is Swipe.
                    // If it is Swipe, the result is Flick.
                    string currentMode = (DashboardManager.Instance.dashboardInfo.UserProfileData.UserStats.ENABLED_SHOOT_MODE.CompareTo((int)ShootMode.Swipe + string.Empty) != 0) ? (int)ShootMode.Swipe + string.Empty : (int)ShootMode.Flick + string.Empty;
                    // ENABLED_SHOOT_MODE is assigned after ResetShootMode runs, so the value left
                    // afterwards is currentMode.
                    DashboardManager.Instance.dashboardInfo.UserProfileData.UserStats.ResetShootMode();
                    DashboardManager.Instance.dashboardInfo.UserProfileData.UserStats.ENABLED_SHOOT_MODE = currentMode;

                    currentEvent = CoachMsgEvents.REM_COACH_TRY_OTHER_SHOOT_MODE;
                    slideInOutCoach(true);
                    slideInOutCoachPrompt(true);
                    break;

                case CoachMsgEvents.REM_COACH_INTRO:
                    break;
                case CoachMsgEvents.DISP_COACH_MAKE3:
                    break;

                case CoachMsgEvents.DISP_COACHMSG_LEVELUP:
                    currentEvent = CoachMsgEvents.REM_COACHMSG_LEVELUP;
                    slideInOutCoach(true);
                    slideInOutCoachPrompt(true);
                    break;
                case CoachMsgEvents.DISP_COACH_JUSTBEFOREFTR:
                    // currentEvent is left as DISP_COACH_JUSTBEFOREFTR. The coach slide-out
                    // callback then either returns home for a tutorial replay or ends part one of
                    // the tutorial.
                    slideInOutCoach(true);
                    slideInOutCoachPrompt(true);
                    break;
            }
        }

        /// <summary>
        /// Dismisses a court ball tip. fadeOut is set to 1 so the dark background fades from
        /// opaque. When the prompt's slide-out ends, its callback deactivates this whole
        /// GameObject.
        /// </summary>
        public void onNoThanksClicked()
        {
            fadeOut = 1f;
            fadeOutHappening = true;
            slideInOutBallCoach(true);
            slideInOutBallCoachPrompt(true, this.currentEvent);
        }

        /// <summary>
        /// Same dismissal for the upgrade tip, using the upgrade prompt's slide-out.
        /// </summary>
        public void onNoThanksShopClicked()
        {
            fadeOut = 1f;
            fadeOutHappening = true;
            slideInOutBallCoach(true);
            slideInOutBallUpgradeCoachPrompt(true, this.currentEvent);
        }

        /// <summary>
        /// Dismisses the tip and switches to the recommended ball. It retextures the avatar's
        /// dribbling ball from the balls bundle, and stores the ball id and ball data in the user
        /// stats.
        /// </summary>
        public void onTryBallClicked()
        {
            fadeOut = 1f;
            fadeOutHappening = true;
            slideInOutBallCoach(true);
            slideInOutBallCoachPrompt(true, this.currentEvent);
            AssetBundle ballsBundle = AssetBundleManager.Instance.getAssetBundle(DashboardManager.Instance.dashboardInfo.AssetBundleData.BallsUrl);
            BManager<ChallengeManager>.Instance.teamManager.mZone.userAvatar.GetComponent<PlayerAvatarZone>().ballDribble.GetComponent<MeshRenderer>().material.mainTexture = AssetBundleManager.Instance.loadAsset<Texture>(mZone.suitableBallId, ballsBundle);
            DashboardManager.Instance.dashboardInfo.UserProfileData.UserStats.SelectedBallId = mZone.suitableBallId;
            DashboardManager.Instance.dashboardInfo.UserProfileData.UserStats.UserBall = EnvironmentManager.Instance.mZone.stashItemManager.getBallData(mZone.suitableBallTypeInt);
        }

        /// <summary>
        /// Dismisses the upgrade tip and opens the stash screen.
        /// </summary>
        public void onStashClicked()
        {
            fadeOut = 1f;
            fadeOutHappening = true;
            slideInOutBallCoach(true);
            slideInOutBallUpgradeCoachPrompt(true, this.currentEvent);
            UIManager.Instance.gameUIManager.onStashBtnClick(true);
        }

        /// <summary>
        /// Dismisses the upgrade tip and opens the shop screen.
        /// </summary>
        public void onShopClicked()
        {
            fadeOut = 1f;
            fadeOutHappening = true;
            slideInOutBallCoach(true);
            slideInOutBallUpgradeCoachPrompt(true, this.currentEvent);
            UIManager.Instance.gameUIManager.onShopBtnClick(true);
        }

        /// <summary>
        /// Locks in Swipe as both the selected and the enabled mode, re-enables player input,
        /// closes the control popup and starts the first-shot sequence of the tutorial.
        /// </summary>
        public void onSwipeClicked()
        {
            sendFTURE_Metrics("SWIPE " + GameConstants.FTUE_SELECT_SHOOT_MODE, true);
            UserInput.Instance.setAllowUserInput(true);
            DashboardManager.Instance.dashboardInfo.UserProfileData.UserStats.ResetShootMode();
            DashboardManager.Instance.dashboardInfo.UserProfileData.UserStats.SELECTED_SHOOT_MODE = (int)ShootMode.Swipe + string.Empty;
            DashboardManager.Instance.dashboardInfo.UserProfileData.UserStats.ENABLED_SHOOT_MODE = (int)ShootMode.Swipe + string.Empty;
            mZone.controlSelectionPopUp.mObj.SetActive(false);
            BManager<ChallengeManager>.Instance.tutorialRuleManager.startPlayerFirstShotSequence();
        }

        /// <summary>
        /// Flick counterpart of onSwipeClicked, with the same order of steps.
        /// </summary>
        public void onFlickClicked()
        {
            sendFTURE_Metrics("FLICK " + GameConstants.FTUE_SELECT_SHOOT_MODE, true);
            UserInput.Instance.setAllowUserInput(true);
            DashboardManager.Instance.dashboardInfo.UserProfileData.UserStats.ResetShootMode();
            DashboardManager.Instance.dashboardInfo.UserProfileData.UserStats.SELECTED_SHOOT_MODE = (int)ShootMode.Flick + string.Empty;
            DashboardManager.Instance.dashboardInfo.UserProfileData.UserStats.ENABLED_SHOOT_MODE = (int)ShootMode.Flick + string.Empty;
            mZone.controlSelectionPopUp.mObj.SetActive(false);
            BManager<ChallengeManager>.Instance.tutorialRuleManager.startPlayerFirstShotSequence();
        }

        /// <summary>
        /// Keeps the current enabled mode as the selected one and fades the background in.
        /// REM_COACH_SELECT_SHOOT_MODE makes the coach slide-out callback broadcast
        /// DISP_COACH_JUSTBEFOREFTR.
        /// </summary>
        public void onLaterClicked()
        {
            practiceCount = 1;
            DashboardManager.Instance.dashboardInfo.UserProfileData.UserStats.SELECTED_SHOOT_MODE = DashboardManager.Instance.dashboardInfo.UserProfileData.UserStats.ENABLED_SHOOT_MODE;

            sendFTURE_Metrics(GameConstants.FTUE_GESTURE_POPUP_LATER, true);
            fadeInHappening = true;
            mZone.BlackBg.SetActive(true);
            currentEvent = CoachMsgEvents.REM_COACH_SELECT_SHOOT_MODE;
            slideInOutCoach(true);
            slideInOutCoachPromptShootMode(true);
        }

        /// <summary>
        /// Switches to the mode not currently enabled. If Swipe is enabled, Flick is stored and the
        /// metric name ends in "Flick Clicked". After the slide-out, the REM event starts a
        /// fade-out, and afterFadeOut restarts the drill.
        /// </summary>
        public void onTryOtherModeClicked()
        {
            string selectedMode = string.Empty,value = string.Empty;
            if ((DashboardManager.Instance.dashboardInfo.UserProfileData.UserStats.ENABLED_SHOOT_MODE).CompareTo((int)ShootMode.Swipe + string.Empty) == 0)
            {
                selectedMode = (int)ShootMode.Flick + string.Empty ;
                value = "Flick";
            }
            else
            {
                selectedMode = (int)ShootMode.Swipe + string.Empty;
                value = "Swipe";
            }
            DashboardManager.Instance.dashboardInfo.UserProfileData.UserStats.ResetShootMode();
            DashboardManager.Instance.dashboardInfo.UserProfileData.UserStats.ENABLED_SHOOT_MODE = selectedMode;
            sendFTURE_Metrics(GameConstants.FTUE_GESTURE_POPUP_TRY_OTHER + value + " Clicked", true);
            currentEvent = CoachMsgEvents.REM_COACH_TRY_OTHER_SHOOT_MODE;
            slideInOutCoach(true);
            slideInOutCoachPromptShootMode(true);
        }

        /// <summary>
        /// Slides the coach and prompt out without changing currentEvent, so whichever callback
        /// branch matches the current event runs.
        /// </summary>
        public void onQuitClicked()
        {
            slideInOutCoach(true);
            slideInOutCoachPrompt(true);
        }

        #endregion

        #region Private Methods
        private void disableThisScript()
        {
        }

        /// <summary>
        /// Continues the sequence once a fade-in completes. Only these three events have a
        /// follow-up, and the ball tips do nothing here.
        /// </summary>
        private void afterFadeIn()
        {
            if (currentEvent == CoachMsgEvents.DISP_RECRUITER)
            {
                slideInOutRecruiter();
                slideInOutRecruiterPrompt();
            }
            else if (currentEvent == CoachMsgEvents.REM_COACH_MAKE3)
            {
                // The event is switched before broadcasting, and the broadcast reaches this
                // instance's onMsgEvent, which then shows the pre-match coach.
                currentEvent = CoachMsgEvents.DISP_COACH_JUSTBEFOREFTR;
                AllListeners.Instance.coachMsgsListener.ForEach((x) =>
                {
                    x.onMsgEvent(CoachMsgEvents.DISP_COACH_JUSTBEFOREFTR);
                });
            }
            else if (currentEvent == CoachMsgEvents.DISP_COACH_CLAIMBAG)
            {
                showDescription(mZone.newClaimBg.description, CoachMsgEvents.DISP_COACH_CLAIMBAG);
                slideInOutToastClaimBgNew();
                slideInOutToastCoachClaimBgNew();
            }
        }

        /// <summary>
        /// Restores the white tint and hides the background first, then continues according to
        /// currentEvent.
        /// </summary>
        private void afterFadeOut()
        {
            bgColor = 1f;
            mZone.BlackBg.SetActive(false);
            if (currentEvent == CoachMsgEvents.REM_COACH_INTRO)
            {
                AllListeners.Instance.coachMsgsListener.ForEach((x) =>
                {
                    x.onMsgEvent(CoachMsgEvents.DISP_COACH_MAKE3);
                });
            }
            else if (currentEvent == CoachMsgEvents.REM_COACH_TRY_OTHER_SHOOT_MODE)
            {
                // Hides the three tutorial ball markers (indexes 0 to 2), rebuilds the hand guide
                // and marks one successful first shot before the drill is shown again.
                for (int i = 0; i <= 2; i++)
                {
                    UIManager.Instance.gameUIManager.tutorialManager.mZone.balls[i].SetActive(false);
                }
                UIManager.Instance.gameUIManager.tutorialManager.destroyHand();
                UIManager.Instance.gameUIManager.tutorialManager.initializeHand();
                UIManager.Instance.gameUIManager.tutorialManager.successfulShotCount = 1;
                UIManager.Instance.gameUIManager.tutorialManager.isFirstShotTaken = true;
                AllListeners.Instance.coachMsgsListener.ForEach((x) =>
                {
                    x.onMsgEvent(CoachMsgEvents.DISP_COACH_MAKE3);
                });
            }
            else if (currentEvent == CoachMsgEvents.REM_COACH_CLAIMBAG)
            {
                // Sent through UIManager's coachMsgsManager rather than this. It also sets the
                // tutorial to ENABLED and removes the blur layer and the Visit Shop prompt.
                UIManager.Instance.coachMsgsManager.sendFTURE_Metrics(GameConstants.FTUE_SHOP_SCREEN);
                BManager<GameManager>.Instance.tutorialType = Tutorial.ENABLED;
                mZone.blurUI.BlurImg.SetActive(false);
                mZone.blurUI.VisitShop.SetActive(false);
            }
            else if (currentEvent == CoachMsgEvents.REM_COACHMSG_LEVELUP)
            {
            }
            else if(currentEvent == CoachMsgEvents.DISP_COACH_JUSTBEFOREFTR && PlayerPrefs.GetInt(PrefsConsts.TUT_REPLAY_ACTIVE) == 1)
            {
                UIManager.Instance.gameUIManager.quitGame();
            }
        }

        /// <summary>
        /// Makes the recruiter's parent visible and slides the sprite. After a reverse slide, the
        /// parent is hidden again.
        /// </summary>
        private void slideInOutRecruiter(bool reverse = false)
        {
            mZone.recruiterSprite.transform.parent.gameObject.SetActive(true);

            StartCoroutine(mZone.recruiterSprite.GetComponent<SmoothLerp>().startSliding(()=>
            {
                if (reverse)
                {
                    mZone.recruiterSprite.transform.parent.gameObject.SetActive(false);
                }
            }, reverse));
        }

        /// <summary>
        /// Its callback writes the recruiter text and shows the Continue button, heading and
        /// description in both directions. After a reverse slide, it also announces
        /// DISP_UNIVSCREEN, resets the background to ArenaBg_5 and hides the box.
        /// </summary>
        private void slideInOutRecruiterPrompt(bool reverse = false)
        {
            mZone.recruiterPromptBox.SetActive(true);
            StartCoroutine(mZone.recruiterPromptBox.GetComponent<SmoothLerp>().startSliding(()=>
            {
                showDescription(mZone.recruiter.description, CoachMsgEvents.DISP_RECRUITER);
                showRecruiterPromptBoxItems();
                if (reverse)
                {
                    AllListeners.Instance.tutEventsListener.ForEach((x) =>
                    {
                        x.onMsgEvent(TutEvents.DISP_UNIVSCREEN);
                    });
                    bundle = AssetBundleManager.Instance.getAssetBundle(DashboardManager.Instance.dashboardInfo.AssetBundleData.ArenaBgURL);
                    mZone.BlackBg.GetComponent<Image>().sprite = bundle.LoadAsset<Sprite>("ArenaBg_" + 5);
                    mZone.recruiterPromptBox.SetActive(false);
                }
            }, reverse));
        }

        /// <summary>
        /// Run by Invoke 0.2 seconds after the pre-match coach slides out during a replay. It hides
        /// the court, resets the tutorial, streak and power meter, sets the replay pref back to 0,
        /// disables the tutorial and returns to the home screen with menu music.
        /// </summary>
        void SwitchToHomeAfterReplay()
        {
            EnvironmentManager.Instance.mZone.sharedHoopGameObject.SetActive(false);
            UIManager.Instance.gameUIManager.showHideCourt(false);
            fadeOutHappening = true;
            BManager<GameManager>.Instance.tutorialType = Tutorial.DISABLED;
            PlayerPrefs.SetInt(PrefsConsts.TUT_REPLAY_ACTIVE, 0);
            UIManager.Instance.setTopPanelCanvalToOverlay(false);
            UIManager.Instance.gameUIManager.hudManager.showBoostButton(false);
            UIManager.Instance.gameUIManager.tutorialManager.resetTutorial();
            UIManager.Instance.gameUIManager.hudManager.hZone.streakMeter.playerStreak.fillAmount = 0f;
            UIManager.Instance.gameUIManager.hudManager.hZone.powerMeter.powerMeterImageBG.sprite = UIManager.Instance.gameUIManager.hudManager.hZone.powerMeter.powerMeterBlueSprite;
            UIManager.Instance.gameUIManager.mZone.infoPanel.playPanel.play.SetActive(false);
            UIManager.Instance.gameUIManager.mZone.setGameUI(true,true,true);
            UIManager.Instance.coachMsgsManager.SetActive(false);
            UIManager.Instance.gameUIManager.onHomeBtnClick(true);
            GameAudioManager.Instance.playMainMenuMusic();

            UIManager.Instance.gameUIManager.tutorialManager.SetActive(false);
            UIManager.Instance.coachMsgsManager.SetActive(false);
           
        }

        

        #region Balls Coach Message

        /// <summary>
        /// Slides the ball-tip coach sprite. The callback does nothing, so visibility is left to
        /// the prompt slide.
        /// </summary>
        private void slideInOutBallCoach(bool reverse = false)
        {
            StartCoroutine(mZone.coachSpriteBall.GetComponent<SmoothLerp>().startSliding(()=>
            {
                
            }, reverse));
        }

        /// <summary>
        /// Shows the coach sprite and prompt box and slides the sprite. The callback branches on
        /// currentEvent, read when the slide ends, and on direction. REM_COACH_INTRO and
        /// REM_COACH_TRY_OTHER_SHOOT_MODE start a fade-out. REM_COACH_SELECT_SHOOT_MODE chains to
        /// the pre-match coach. Any reverse slide ends by hiding both pieces.
        /// </summary>
        private void slideInOutCoach(bool reverse = false)
        {
            mZone.coachSprite.transform.parent.gameObject.SetActive(true);
            mZone.coachPromptBox.SetActive(true);
            if (currentEvent == CoachMsgEvents.DISP_COACH_JUSTBEFOREFTR)
            {
                // The happy face is set only for the pre-match coach. The ftuePartOneOver branch
                // below sets the angry face back afterwards.
                mZone.coachSprite.GetComponent<Image>().sprite = mZone.happyFace;
            }
            StartCoroutine(mZone.coachSprite.GetComponent<SmoothLerp>().startSliding(()=>
            {
                if (currentEvent == CoachMsgEvents.DISP_COACH_INTRO && !reverse)
                {
                }
                else if (currentEvent == CoachMsgEvents.REM_COACH_INTRO && reverse)
                {
                    fadeOutHappening = true;
                    mZone.coach.description.GetComponent<Text>().text = null;
                }
                else if (currentEvent == CoachMsgEvents.DISP_COACH_TRY_OTHER_SHOOT_MODE && !reverse)
                {
                    
                }
                else if (currentEvent == CoachMsgEvents.REM_COACH_TRY_OTHER_SHOOT_MODE && reverse)
                {
                    fadeOutHappening = true;
                    mZone.coach.description.GetComponent<Text>().text = null;
                }
                else if (currentEvent == CoachMsgEvents.REM_COACH_SELECT_SHOOT_MODE && reverse)
                {
                    // Reached after the Later button. The event is switched and broadcast, so the
                    // coach slides back in with the pre-match line.
                    currentEvent = CoachMsgEvents.DISP_COACH_JUSTBEFOREFTR;
                    AllListeners.Instance.coachMsgsListener.ForEach((x) =>
                    {
                        x.onMsgEvent(CoachMsgEvents.DISP_COACH_JUSTBEFOREFTR);
                    });
                }
                else if (currentEvent == CoachMsgEvents.DISP_COACH_JUSTBEFOREFTR && reverse)
                {
                    // A replay goes back to home through SwitchToHomeAfterReplay. A first run
                    // continues with ftuePartOneOver. Both are called by name 0.2 seconds later.
                    if (PlayerPrefs.GetInt(PrefsConsts.TUT_REPLAY_ACTIVE) == 1)
                    {
                        this.mZone.coach.description.GetComponent<Text>().text = null;
                        UIManager.Instance.gameUIManager.tutorialManager.destroyHand();
                        Invoke("SwitchToHomeAfterReplay", 0.2f);
                    }
                    else
                    {
                        mZone.coach.description.GetComponent<Text>().text = null;
                        mZone.coachSprite.GetComponent<Image>().sprite = mZone.angryFace;
                        Invoke("ftuePartOneOver", 0.2f);
                    }
                }
                else if (currentEvent == CoachMsgEvents.REM_COACHMSG_LEVELUP)
                {
                    if (reverse)
                    {
                        UIManager.Instance.gameUIManager.onHomeBtnClick(true);
                        ShowShootOutButton();
                        fadeOutHappening = true;
                        mZone.coach.description.GetComponent<Text>().text = null;
                        
                    }

                }
                // Runs after any branch above, so a reverse slide always ends with the coach and
                // prompt hidden, including after a chained broadcast.
                if (reverse)
                {
                    mZone.coachSprite.transform.parent.gameObject.SetActive(false);
                    mZone.coachPromptBox.SetActive(false);
                }
            }, reverse));
        }
        /// <summary>
        /// Loads the recommended and current ball sprites from the balls bundle. Their names are
        /// each ball id with "s" appended. It fills both ball names, then slides the prompt. A
        /// forward slide writes the tip for msgEvent. A reverse slide deactivates this manager's
        /// GameObject.
        /// </summary>
        private void slideInOutBallCoachPrompt(bool reverse = false, CoachMsgEvents msgEvent = 0)
        {
            var ballsBundle = AssetBundleManager.Instance.getAssetBundle(DashboardManager.Instance.dashboardInfo.AssetBundleData.BallsUrl);

            var rightBallSprite = AssetBundleManager.Instance.loadAsset<Sprite>(mZone.suitableBallId + "s", ballsBundle);
            mZone.ballCoach.rightBallImage.sprite = rightBallSprite;

            var wrongBallSprite = AssetBundleManager.Instance.loadAsset<Sprite>(mZone.currentBallId + "s", ballsBundle);
            mZone.ballCoach.wrongBallImage.sprite = wrongBallSprite;

            mZone.ballCoach.rightBallName.text = mZone.suitableBallName;
            mZone.ballCoach.wrongBallName.text = mZone.currentBallName;

            StartCoroutine(mZone.coachPromptBoxBallUp.GetComponent<SmoothLerp>().startSliding(()=>
            {
                if (!reverse)
                {
                    showDescription(mZone.ballCoach.description, msgEvent);
                }
                else
                {
                    base.gameObject.SetActive(false);
                }
            }, reverse));
        }
        /// <summary>
        /// Chooses buttons for the upgrade tip. The stash variant shows Later and Stash, and the
        /// shop variant shows No Thanks and Shop. Any other event leaves the buttons as they were.
        /// </summary>
        private void slideInOutBallUpgradeCoachPrompt(bool reverse = false, CoachMsgEvents msgEvent = 0)
        {
            if (msgEvent == CoachMsgEvents.DISP_COACH_BALL_STASH_UPGRADE)
            {
                mZone.ballUpgardeCoach.LaterButton.SetActive(true);
                mZone.ballUpgardeCoach.StashButton.SetActive(true);
                mZone.ballUpgardeCoach.NoThanksButton.SetActive(false);
                mZone.ballUpgardeCoach.ShopButton.SetActive(false);
            }
            else if (msgEvent == CoachMsgEvents.DISP_COACH_BALL_SHOP_UPGRADE)
            {
                mZone.ballUpgardeCoach.LaterButton.SetActive(false);
                mZone.ballUpgardeCoach.StashButton.SetActive(false);
                mZone.ballUpgardeCoach.NoThanksButton.SetActive(true);
                mZone.ballUpgardeCoach.ShopButton.SetActive(true);
            }

            StartCoroutine(mZone.ballUpgardeCoach.self.GetComponent<SmoothLerp>().startSliding(()=>
            {
                if (!reverse)
                {
                    showDescription(mZone.ballUpgardeCoach.description, msgEvent);
                }
                else
                {
                    base.gameObject.SetActive(false);
                }
            }, reverse));
        }

        /// <summary>
        /// Shows the prompt box and slides it. On completion it writes the text for the current
        /// event. The level-up and street-ball branches do not test direction, so they also rewrite
        /// the text on the slide-out. A reverse slide then hides the box.
        /// </summary>
        private void slideInOutCoachPrompt(bool reverse = false)
        {
            mZone.coachPromptBox.SetActive(true);
            StartCoroutine(mZone.coachPromptBox.GetComponent<SmoothLerp>().startSliding(()=>
            {
                if (currentEvent == CoachMsgEvents.DISP_COACH_INTRO && !reverse)
                {
                    showDescription(mZone.coach.description, CoachMsgEvents.DISP_COACH_INTRO);
                }
                else if (currentEvent == CoachMsgEvents.DISP_COACH_TRY_OTHER_SHOOT_MODE && !reverse)
                {
                    showDescription(mZone.coach.description, CoachMsgEvents.DISP_COACH_TRY_OTHER_SHOOT_MODE);
                }
                else if (currentEvent == CoachMsgEvents.DISP_COACH_JUSTBEFOREFTR && !reverse)
                {
                    showDescription(mZone.coach.description, CoachMsgEvents.DISP_COACH_JUSTBEFOREFTR);
                }
                else if (currentEvent == CoachMsgEvents.DISP_COACHMSG_LEVELUP)
                {
                    showDescription(mZone.coach.description, CoachMsgEvents.DISP_COACHMSG_LEVELUP);
                }
                else if (currentEvent == CoachMsgEvents.DISP_COACH_BALL_STREET)
                {
                    
                    showDescription(mZone.coach.description, CoachMsgEvents.DISP_COACH_BALL_STREET);
                }



                showCoachPromptBoxItems();
                if (reverse)
                {
                    mZone.coachPromptBox.SetActive(false);
                }
            }, reverse));
        }

        
        /// <summary>
        /// Slides the tutorial toast. When the slide ends with REM_COACH_MAKE3 current, it starts
        /// the fade-in that afterFadeIn turns into the pre-match coach. coachMsgVisible follows the
        /// final direction.
        /// </summary>
        private void slideInOutToast(bool reverse = false)
        {
            mZone.ftueToast.mObj.transform.parent.gameObject.SetActive(true);
            StartCoroutine(mZone.ftueToast.mObj.GetComponent<SmoothLerp>().startSliding(()=>
            {
                if (currentEvent == CoachMsgEvents.REM_COACH_MAKE3)
                {
                    fadeInHappening = true;
                    mZone.BlackBg.SetActive(true);
                }
                if (reverse)
                {
                    coachMsgVisible = false;
                    mZone.ftueToast.mObj.transform.parent.gameObject.SetActive(false);
                }
                else
                {
                    coachMsgVisible = true;
                }
            }, reverse));
        }
       
        /// <summary>
        /// Slides the toast's coach face. A forward slide picks the face from coachMood. With
        /// INTERRUPT_COACH_MAKE3 current, it clears the toast text and tells tutorial listeners to
        /// show the hand guide.
        /// </summary>
        private void slideInOutToastCoach(bool reverse = false)
        {
            mZone.ftueToast.coach.transform.parent.gameObject.SetActive(true);

            StartCoroutine(mZone.ftueToast.coach.GetComponent<SmoothLerp>().startSliding(()=>
            {
                if (!reverse)
                {
                    if (coachMood == CoachMoods.HAPPY)
                    {
                        mZone.ftueToast.coach.GetComponent<Image>().sprite = mZone.happyFace;
                    }
                    else if (coachMood == CoachMoods.ANGRY)
                    {
                        mZone.ftueToast.coach.GetComponent<Image>().sprite = mZone.angryFace;
                    }
                    
                }
                if (currentEvent == CoachMsgEvents.INTERRUPT_COACH_MAKE3)
                {
                    mZone.ftueToast.description.GetComponent<Text>().text = string.Empty;
                    AllListeners.Instance.tutEventsListener.ForEach((x) =>
                    {
                        x.onMsgEvent(TutEvents.DISP_HAND_TUT);
                    });
                }
                if (reverse)
                {
                    mZone.ftueToast.coach.transform.parent.gameObject.SetActive(true);
                }
            }, reverse));
        }

        public void changeMoodToastCoach(CoachMoods cMood = CoachMoods.ANGRY)
        {
        }

        /// <summary>
        /// Applies the face for coachMood directly, then slides the coach face forward.
        /// </summary>
        private void changeMoodToastCoach_()
        {    
            if (coachMood == CoachMoods.HAPPY)
            {
                mZone.ftueToast.coach.GetComponent<Image>().sprite = mZone.happyFace;
            }
            else if (coachMood == CoachMoods.ANGRY)
            {
                mZone.ftueToast.coach.GetComponent<Image>().sprite = mZone.angryFace;
            }
            
            StartCoroutine(mZone.ftueToast.coach.GetComponent<SmoothLerp>().startSliding(()=>
            {
            }, false));
        }
        /// <summary>
        /// Ends the three-basket drill and sets REM_COACH_MAKE3. If the skip flag is set and the
        /// toast is not on screen, it consumes the flag and fades in at once. Otherwise it
        /// broadcasts REM_COACH_MAKE3, and the toast slide-out starts the same fade-in. Either way,
        /// afterFadeIn continues to the pre-match coach.
        /// </summary>
        void disableToastAfter3Baskets()
        {
            currentEvent = CoachMsgEvents.REM_COACH_MAKE3;
            if (dontShowCoachMsgSlideOutAnimAfter3rdShot && !coachMsgVisible)
            {
                dontShowCoachMsgSlideOutAnimAfter3rdShot = false;
                fadeInHappening = true;
                mZone.BlackBg.SetActive(true);
            }
            else
            {
                AllListeners.Instance.coachMsgsListener.ForEach((x) =>
                {
                    x.onMsgEvent(CoachMsgEvents.REM_COACH_MAKE3);
                });
            }
            
        }

        /// <summary>
        /// On a reverse slide while REM_COACH_CLAIMBAG is current, the message's slide speed is set
        /// to 5.
        /// </summary>
        private void slideInOutToastClaimBg(bool reverse = false)
        {
            StartCoroutine(mZone.claimBag.message.GetComponent<SmoothLerp>().startSliding(()=>
            {
                if (currentEvent == CoachMsgEvents.REM_COACH_CLAIMBAG)
                {
                    if (reverse != false)
                    {
                        mZone.claimBag.message.GetComponent<SmoothLerp>().speed1To10 = 5f;
                    }
                } 
            }, reverse));
        }

        /// <summary>
        /// On a reverse slide while REM_COACH_CLAIMBAG is current, it hides the court, starts the
        /// fade-out 0.2 seconds later by name and sets the message slide speed to 0.5.
        /// </summary>
        private void slideInOutToastCoachClaimBg(bool reverse = false)
        {
            StartCoroutine(mZone.claimBag.coach.GetComponent<SmoothLerp>().startSliding(()=>
            {
                if (currentEvent == CoachMsgEvents.REM_COACH_CLAIMBAG)
                {
                    if (reverse != false)
                    {
                        UIManager.Instance.gameUIManager.showHideCourt(false);
                        Invoke("StartFadeOutEffect", 0.2f);
                        mZone.claimBag.message.GetComponent<SmoothLerp>().speed1To10 = 0.5f;
                    }
                }
            }, reverse));
        }
        /// <summary>
        /// Slides the newer claim-bag message. Nothing runs on completion.
        /// </summary>
        private void slideInOutToastClaimBgNew(bool reverse = false)
        {
            StartCoroutine(mZone.newClaimBg.message.GetComponent<SmoothLerp>().startSliding(()=>
            {
            }, reverse));
        }

        /// <summary>
        /// Slides the newer claim-bag coach face. Nothing runs on completion.
        /// </summary>
        private void slideInOutToastCoachClaimBgNew(bool reverse = false)
        {
            StartCoroutine(mZone.newClaimBg.coach.GetComponent<SmoothLerp>().startSliding(()=>
            {
            }, reverse));
        }
        /// <summary>
        /// Sets only the flag. The fade starts from whatever fadeOut holds, which is 1 after any
        /// completed fade-out.
        /// </summary>
        void StartFadeOutEffect()
        {
            fadeOutHappening = true;
        }

        #region ftueGame End

        /// <summary>
        /// Slides the end-of-first-match coach. Nothing runs on completion.
        /// </summary>
        private void slideInOutCoachFtueGameEnd(bool reverse = false)
        {
            StartCoroutine(mZone.gameEndFTUE.coach.GetComponent<SmoothLerp>().startSliding(()=>
            {
                
            }, reverse));
        }
        /// <summary>
        /// Writes the end-of-first-match line after every slide of the toast, in either direction.
        /// </summary>
        private void slideInOutFtueGameEndPrompt(bool reverse = false)
        {
            StartCoroutine(mZone.gameEndFTUE.Toast.GetComponent<SmoothLerp>().startSliding(()=>
            {
                showDescription(mZone.gameEndFTUE.description, CoachMsgEvents.DISP_COACHMSG_FIRSTMATCH_GAMEEND);
            }, reverse));
        }
        #endregion

        /// <summary>
        /// Makes the recruiter prompt's Continue button, heading and description visible.
        /// </summary>
        public void showRecruiterPromptBoxItems()
        {
            mZone.recruiter.continueButton.SetActive(true);
            mZone.recruiter.heading.SetActive(true);
            mZone.recruiter.description.SetActive(true);
        }

        /// <summary>
        /// Makes the coach prompt's heading and description visible.
        /// </summary>
        public void showCoachPromptBoxItems()
        {
            mZone.coach.heading.SetActive(true);
            mZone.coach.description.SetActive(true);
        }
        
        /// <summary>
        /// Added by SwitchToShop as a listener on the result screen's home button. It shows the
        /// blur layer with the stash button.
        /// </summary>
        public void onHomeBtnClick()
        {
            showStashBtn(true);
        }

        /// <summary>
        /// Shows or hides the blur layer and the stash button together.
        /// </summary>
        public void showStashBtn(bool show)
        {
            mZone.blurUI.BlurImg.SetActive(show);
            mZone.blurUI.StashBtn.SetActive(show);
        }

        /// <summary>
        /// SwitchToShop sets this as the stash toggle's click handler. It hides the overlay, sends
        /// the stash metric and opens the stash.
        /// </summary>
        public void OnStashBtnClick()
        {
            showStashBtn(false);

            sendFTURE_Metrics(GameConstants.FTUE_STASH_SCREEN);
            SwitchToStash();
        }

        /// <summary>
        /// Acts only while the tutorial is ENABLED and the isBallPopUpShown pref is 0, which
        /// PlayerPrefs.GetInt also returns when the key has never been saved. It removes every
        /// listener from the result home button, including any added by SwitchToShop, and opens the
        /// stash with its tutorial hint.
        /// </summary>
        public void SwitchToStash()
        {
            if (BManager<GameManager>.Instance.tutorialType == Tutorial.ENABLED && PlayerPrefs.GetInt(PrefsConsts.isBallPopUpShown) == 0)
            {
                UIManager.Instance.gameUIManager.gameEndManager.mZone.resultScreen.homeButton.onClick.RemoveAllListeners();
                UIManager.Instance.gameUIManager.mZone.bZone.stash.isOn = true;
                UIManager.Instance.gameUIManager.onStashBtnClick(true);
                UIManager.Instance.gameUIManager.mZone.bZone.ftueBlackBg.SetActive(true);
                UIManager.Instance.gameUIManager.mZone.setGameUI(false,false,false);
                UIManager.Instance.uiStashBallManager.mZone.ftueChanges.TapTheSS.SetActive(true);
                UIManager.Instance.uiStashBallManager.mZone.ftueChanges.TapTheSS.GetComponent<Text>().text = "TAP BELOW TO UPGRADE THE BALL";
            }
        }

        /// <summary>
        /// Called by name 0.2 seconds after the pre-match coach slides out on a first run. It
        /// clears the text, announces DISP_FTR and fades out. afterFadeOut then skips the quit
        /// branch because the replay pref is not 1.
        /// </summary>
        private void ftuePartOneOver()
        {
            mZone.coach.description.GetComponent<Text>().text = null;
            AllListeners.Instance.tutEventsListener.ForEach((x) =>
            {
                x.onMsgEvent(TutEvents.DISP_FTR);
            });
            fadeOutHappening = true;
        }

        #region Claim Bag

        /// <summary>
        /// Handles the Visit Shop prompt. It sends the tap metric, opens the shop with the claim
        /// card and broadcasts REM_COACH_CLAIMBAG.
        /// </summary>
        public void VisitShopForBagClaim()
        {
            sendFTURE_Metrics(GameConstants.FTUE_TAP_ON_SHOP, true);
            mZone.blurUI.BlurImg.SetActive(false);
            mZone.blurUI.VisitShop.SetActive(false);
            SwitchToShop(true);
            AllListeners.Instance.coachMsgsListener.ForEach((x) =>
            {
                x.onMsgEvent(CoachMsgEvents.REM_COACH_CLAIMBAG);
            });
        }
        #region Shop Bag
        /// <summary>
        /// Opens the shop under a black overlay at alpha 0.88 and prepares the claim card. The card
        /// is found under a child named "Card" and filled for bag 0 when showing, or reset
        /// otherwise. Each call adds another onHomeBtnClick listener to the result home button and
        /// sets the stash toggle's handler to OnStashBtnClick.
        /// </summary>
        public void SwitchToShop(bool show = true)
        {
            mZone.blurUI.BlurImg.GetComponent<Image>().sprite = Resources.Load<Sprite>("blackpixel");
            mZone.blurUI.BlurImg.GetComponent<Image>().color = new Color(0f, 0f, 0f, 0.88f);
            UIManager.Instance.gameUIManager.onShopBtnClick(true);

            mZone.blurUI.BlurImg.SetActive(show);
            mZone.blurUI.ClaimBag_Shop.SetActive(show);

            int shopBagID = 0;

            CardZone cZone = mZone.blurUI.ClaimBag_Shop.transform.FindChild("Card").GetComponent<CardZone>();
            if (show)
            {
                UIManager.Instance.gameUIManager.shopManager.UpdateBagUIInFTUE(shopBagID, cZone);
            }
            else
            {
                cZone.resetZoneState();
            }
            UIManager.Instance.gameUIManager.gameEndManager.mZone.resultScreen.homeButton.onClick.AddListener(() =>
            {
                onHomeBtnClick();
            });
            UIManager.Instance.gameUIManager.mZone.bZone.stash.GetComponent<TToggle>().onButtonClick = OnStashBtnClick;
            cZone.RealMoneyPrice.text = "CLAIM";
            cZone.RealGameButton.SetActive(true);
            cZone.InGameMoneyButton.SetActive(false);


        }
        #endregion

        /// <summary>
        /// Goes to the game home screen and then shows the stash button overlay.
        /// </summary>
        public void SwitchToHomeScreen()
        {
            UIManager.Instance.gameUIManager.onHomeBtnClick(true);

            onHomeBtnClick();
        }

        /// <summary>
        /// Shows the tip's parent and slides its toast. The callback writes the text for msg in
        /// both directions, and a reverse slide then hides the parent.
        /// </summary>
        private void slideInOutToastInStash(bool reverse, CoachMsgZone.FtueToast toast, CoachMsgEvents msg)
        {
            toast.mObj.transform.parent.gameObject.SetActive(true);
            StartCoroutine(toast.mObj.GetComponent<SmoothLerp>().startSliding(()=>
            {
                showDescription(toast.description, msg);
                if (reverse)
                {
                    toast.mObj.transform.parent.gameObject.SetActive(false);
                }
            }, reverse));
        }

        /// <summary>
        /// Shows the same parent and slides the tip's coach face. A reverse slide hides the parent
        /// and turns off the stash tip's dark layer 0.35 seconds later.
        /// </summary>
        private void slideInOutToastCoachInStash(bool reverse, CoachMsgZone.FtueToast toast)
        {
            toast.mObj.transform.parent.gameObject.SetActive(true);

            StartCoroutine(toast.coach.GetComponent<SmoothLerp>().startSliding(()=>
            {
                if (reverse)
                {
                    Invoke("disableStashTip",0.35f);
                    toast.mObj.transform.parent.gameObject.SetActive(false);
                }
            }, reverse));
        }

        /// <summary>
        /// Called by name from slideInOutToastCoachInStash to remove the stash tip's dark layer.
        /// </summary>
        void disableStashTip()
        {
            mZone.stashTip.blackbg.SetActive(false);
        }

        /// <summary>
        /// Hides all four shoot-mode buttons and clears the heading before sliding, so the buttons
        /// only reappear after a forward slide. The try-other event shows Later and a label for the
        /// other mode: "TRY SWIPE" unless Swipe is enabled. The select event shows Swipe and Flick.
        /// </summary>
        private void slideInOutCoachPromptShootMode(bool reverse = false)
        {
            mZone.coachMsgToSwitchShootMode.selectSwipe.gameObject.SetActive(false);
            mZone.coachMsgToSwitchShootMode.selectFlick.gameObject.SetActive(false);
            mZone.coachMsgToSwitchShootMode.tryLater.gameObject.SetActive(false);
            mZone.coachMsgToSwitchShootMode.tryOtherMode.gameObject.SetActive(false);
            mZone.coachMsgToSwitchShootMode.heading.GetComponent<Text>().text = string.Empty;
            StartCoroutine(mZone.coachMsgToSwitchShootMode.mObj.GetComponent<SmoothLerp>().startSliding(()=>
            {
                if (currentEvent == CoachMsgEvents.DISP_COACH_TRY_OTHER_SHOOT_MODE && !reverse)
                {
                    mZone.coachMsgToSwitchShootMode.tryLater.gameObject.SetActive(true);
                    mZone.coachMsgToSwitchShootMode.tryOtherMode.gameObject.SetActive(true);
                    string mode = (DashboardManager.Instance.dashboardInfo.UserProfileData.UserStats.ENABLED_SHOOT_MODE).CompareTo((int)ShootMode.Swipe + string.Empty) != 0 ? "TRY SWIPE" : "TRY FLICK";
                    mZone.coachMsgToSwitchShootMode.tryOtherMode.transform.GetChild(0).GetComponent<Text>().text = mode;
                    showDescription(mZone.coachMsgToSwitchShootMode.heading, CoachMsgEvents.DISP_COACH_TRY_OTHER_SHOOT_MODE);
                }

                else if (currentEvent == CoachMsgEvents.DISP_COACH_SELECT_SHOOT_MODE && !reverse)
                {
                    mZone.coachMsgToSwitchShootMode.selectSwipe.gameObject.SetActive(true);
                    mZone.coachMsgToSwitchShootMode.selectFlick.gameObject.SetActive(true);
                    showDescription(mZone.coachMsgToSwitchShootMode.heading, CoachMsgEvents.DISP_COACH_SELECT_SHOOT_MODE);
                }

                showCoachPromptBoxItems();
            }, reverse));
        }


        #region ftueShootOut
        /// <summary>
        /// Shows the home-screen icons, then a black overlay at alpha 0.88 with only the shootout
        /// button.
        /// </summary>
        public void ShowShootOutButton()
        {
            shoHomeScreenStuffFtue();
            mZone.blurUI.BlurImg.GetComponent<Image>().sprite = Resources.Load<Sprite>("blackpixel");
            mZone.blurUI.BlurImg.GetComponent<Image>().color = new Color(0f, 0f, 0f, 0.88f);
            mZone.blurUI.BlurImg.SetActive(true);
            mZone.blurUI.ShootOutBtn.SetActive(true);
        }

        /// <summary>
        /// Places the bag slots at (0, -703) and the free-bag holder at (220, 552) in local
        /// coordinates, and tells home-screen listeners to show their icons.
        /// </summary>
        void shoHomeScreenStuffFtue()
        {
            UIManager.Instance.homeScreenDisplayManager.mZone.bagSlotContainer.mObj.SetActive(true);
            UIManager.Instance.homeScreenDisplayManager.mZone.bagSlotContainer.mObj.transform.localPosition = new Vector2(0, -703);
            AllListeners.Instance.homeScreenDisplayMsgsListener.ForEach((x) =>
            {
                x.onMsgEvent(HomeScreenMsgEvents.DISP_HS_ICONS);
            });
            UIManager.Instance.homeScreenDisplayManager.mZone.freeBagHolder.mObj.SetActive(true);
            UIManager.Instance.homeScreenDisplayManager.mZone.freeBagHolder.mObj.transform.localPosition = new Vector2(220, 552);
        }
        
        /// <summary>
        /// Swaps the shootout button for the play button, starts the ball animation and shows the
        /// new play panel with the player's best world rank as text.
        /// </summary>
        public void onPlayBtnClickedFtue()
        {
            sendFTURE_Metrics(GameConstants.FTUE_TAP_ON_PLAY_HOME, true);
            mZone.blurUI.ShootOutBtn.SetActive(false);
            mZone.blurUI.playBtn.SetActive(true);
            UIManager.Instance.homeScreenDisplayManager.playBallAnimPingPong();
            UIManager.Instance.homeScreenDisplayManager.mZone.playHolder.mObj.SetActive(false);
            UIManager.Instance.gameUIManager.mZone.infoPanel.worldRanking.text = DashboardManager.Instance.dashboardInfo.UserProfileData.UserGameData.BestWorldRank + string.Empty;
            UIManager.Instance.gameUIManager.mZone.infoPanel.newPlayPanel.SetActive(true);
        }
        /// <summary>
        /// Opens the arena selection for the shootout without the pointer, shows the first arena's
        /// values, and locks scrolling 0.05 seconds later.
        /// </summary>
        public void OnShootOutBtnClicked()
        {

            UIManager.Instance.homeScreenDisplayManager.mZone.tappableScreen.SetActive(false);

            UIManager.Instance.gameUIManager.mZone.infoPanel.newPlayPanel.SetActive(false);
            sendFTURE_Metrics(GameConstants.FTUE_TAP_ON_SHOOTOUT, true);
            activeArenaStuff();
            mZone.blurUI.pointerImage.SetActive(false);
            mZone.blurUI.ArenaSelection.GetComponent<ArenaPrefabManager>().showValues(0);
            Invoke("DisableArenaSelectionPanel", 0.05f);
        }

        /// <summary>
        /// Opens the arena selection with the pointer and a fixed hint about new courts, then locks
        /// scrolling 0.05 seconds later.
        /// </summary>
        public void afterArenaClaimClicked()
        {
            activeArenaStuff();
            mZone.blurUI.BlurImg.SetActive(true);
            mZone.blurUI.pointerImage.SetActive(true);
            mZone.blurUI.description.text = "NEW COURTS HAVE BIGGER PAYOUTS, BUT ARE TOUGHER!";
            Invoke("DisableArenaSelectionPanel", 0.05f);
        }

        /// <summary>
        /// Hides the play and shootout buttons, shows the arena selection and asks UIManager to set
        /// up arena selection.
        /// </summary>
        void activeArenaStuff()
        {
            mZone.blurUI.playBtn.SetActive(false);
            mZone.blurUI.ShootOutBtn.SetActive(false);
            mZone.blurUI.ArenaSelection.SetActive(true);
            UIManager.Instance.onSelectArena();
        }
        /// <summary>
        /// Sends the play metric only when exactly one match has been played. It turns the scroll
        /// rect and selection controller back on and removes the overlay.
        /// </summary>
        public void OnPlayBtnClicked()
        {
            sendFTUE_Metrics(GameConstants.FTUE_TAP_ON_PLAY_1, 1);
            ArenaManager.Instance.mZone.scrollRect.GetComponent<BScrollRect>().enabled = true;
            ArenaManager.Instance.mZone.arenaSelection.ControllerScript.enabled = true;

            mZone.blurUI.BlurImg.SetActive(false);
            mZone.blurUI.ArenaSelection.SetActive(false);
            mZone.blurUI.pointerImage.SetActive(false);
        }

        /// <summary>
        /// Called by name shortly after the arena panel opens. It disables scrolling and the
        /// selection controller until OnPlayBtnClicked turns them back on.
        /// </summary>
        void DisableArenaSelectionPanel()
        {
            ArenaManager.Instance.mZone.scrollRect.GetComponent<BScrollRect>().enabled = false;
            ArenaManager.Instance.mZone.arenaSelection.ControllerScript.enabled = false;
        }
      
        #endregion

        #region FTUE Metrics
        /// <summary>
        /// Sends a tutorial screen name when the tutorial is ENABLED or ignoreTutorial is set, and
        /// fewer than 6 matches have been played. A name equal to the previous one is dropped,
        /// unless it is one of the four miss names. The cache is updated right after the request,
        /// before its callback logs the screen to analytics.
        /// </summary>
        public void sendFTURE_Metrics(string screenName,bool ignoreTutorial=false)
        {
            if (BManager<GameManager>.Instance.tutorialType == Tutorial.ENABLED ||ignoreTutorial)
            {
                if (DashboardManager.Instance.dashboardInfo.TOTAL_MATCHES() < 6)
                {
                    if (screenName == screenNameCache && screenName.CompareTo(GameConstants.FTUE_MAKE_POWER_METER_MISS) != 0 && screenName.CompareTo(GameConstants.FTUE_MAKE_LONG_SHOT_MISS) != 0 && screenName.CompareTo(GameConstants.FTUE_MAKE_SHORT_SHOT_MISS) != 0 && screenName.CompareTo(GameConstants.FTUE_MAKE_ALIGN_PHONE_MISS) != 0)
                    {
                        return;
                    }
                    DashboardManager.Instance.FTUE_Screen(screenName, (string result) =>
                    {
                        GoogleAnalyticsManager.Instance.LogScreenInFTUE(screenName);
                    });
                    screenNameCache = screenName;
                }
            }
        }

        /// <summary>
        /// No ignoreTutorial flag, so this is sent only while the tutorial is ENABLED.
        /// </summary>
        public void sendTnCAcceptedMetrics()
        {
            sendFTURE_Metrics(GameConstants.FTUE_TNC_ACCEPT);
        }

        /// <summary>
        /// Also sent only while the tutorial is ENABLED.
        /// </summary>
        public void sendTnCRejectedMetrics()
        {
            sendFTURE_Metrics(GameConstants.FTUE_TNC_REJECT);
        }

        public void sendAppLaunchMetrics()
        {
        }

        /// <summary>
        /// Sends only when the played-match count equals matchLimit exactly. A limit of 1 sends
        /// only after the first match and never again.
        /// </summary>
        public void sendFTUE_Metrics(string screeName,int matchLimit)
        {
            if (matchLimit == DashboardManager.Instance.dashboardInfo.TOTAL_MATCHES())
                sendFTURE_Metrics(screeName, true);
        }

        /// <summary>
        /// Maps 0 to 4 matches already played onto the five match-making screen names. Counts above
        /// 4 return early.
        /// </summary>
        public void sendMatchMakingMetrics()
        {
            int alreadyPlayed = DashboardManager.Instance.dashboardInfo.TOTAL_MATCHES();
            if (alreadyPlayed > 4)
                return;
            if (alreadyPlayed == 0)
                sendFTURE_Metrics(GameConstants.FTUE_MATCH_MAKING_SCREEN_1, true);
            else if (alreadyPlayed == 1)
                sendFTURE_Metrics(GameConstants.FTUE_MATCH_MAKING_SCREEN_2, true);
            else if (alreadyPlayed == 2)
                sendFTURE_Metrics(GameConstants.FTUE_MATCH_MAKING_SCREEN_3, true);
            else if (alreadyPlayed == 3)
                sendFTURE_Metrics(GameConstants.FTUE_MATCH_MAKING_SCREEN_4, true);
            else if (alreadyPlayed == 4)
                sendFTURE_Metrics(GameConstants.FTUE_MATCH_MAKING_SCREEN_5, true);

        }

        /// <summary>
        /// Same mapping for the game-start screens, sent for match counts 0 through 4.
        /// </summary>
        public void sendGameStartMetrics()
        {
            int alreadyPlayed = DashboardManager.Instance.dashboardInfo.TOTAL_MATCHES();
            if (alreadyPlayed > 4)
                return;
            if (alreadyPlayed == 0)
                sendFTURE_Metrics(GameConstants.FTUE_GAME_START_1, true);
            else if (alreadyPlayed == 1)
                sendFTURE_Metrics(GameConstants.FTUE_GAME_START_2, true);
            else if (alreadyPlayed == 2)
                sendFTURE_Metrics(GameConstants.FTUE_GAME_START_3, true);
            else if (alreadyPlayed == 3)
                sendFTURE_Metrics(GameConstants.FTUE_GAME_START_4, true);
            else if (alreadyPlayed == 4)
                sendFTURE_Metrics(GameConstants.FTUE_GAME_START_5, true);
        }

        /// <summary>
        /// Same mapping for the game-end screens, sent for match counts 0 through 4.
        /// </summary>
        public void sendGameEndMetrics()
        {
            int alreadyPlayed = DashboardManager.Instance.dashboardInfo.TOTAL_MATCHES();
            if (alreadyPlayed > 4)
                return;
            if (alreadyPlayed == 0)
                sendFTURE_Metrics(GameConstants.FTUE_GAME_END_1, true);
            else if (alreadyPlayed == 1)
                sendFTURE_Metrics(GameConstants.FTUE_GAME_END_2, true);
            else if (alreadyPlayed == 2)
                sendFTURE_Metrics(GameConstants.FTUE_GAME_END_3, true);
            else if (alreadyPlayed == 3)
                sendFTURE_Metrics(GameConstants.FTUE_GAME_END_4, true);
            else if (alreadyPlayed == 4)
                sendFTURE_Metrics(GameConstants.FTUE_GAME_END_5, true);
        }

        /// <summary>
        /// Called by name one second after the pre-match coach appears.
        /// </summary>
        void sendCoachMsgMetrics()
        {
            sendFTURE_Metrics(GameConstants.FTUE_SECOND_COACH_SCREEN, true);
        }

        /// <summary>
        /// Shares screenNameCache with sendFTURE_Metrics but needs the tutorial ENABLED and has no
        /// miss exemption. Its callback logs both this screen and the court selection screen.
        /// </summary>
        public void sendBallUpgradeMetrics()
        {
            string screenName = GameConstants.FTUE_TAP_CONTINUE_AFTER_BALL_UPGRADE;
            if (BManager<GameManager>.Instance.tutorialType == Tutorial.ENABLED && DashboardManager.Instance.dashboardInfo.TOTAL_MATCHES() < 6)
            {
                if (screenName == screenNameCache)
                {
                    return;
                }
                DashboardManager.Instance.FTUE_Screen(screenName, (string result) =>
                {
                    GoogleAnalyticsManager.Instance.LogScreenInFTUE(screenName);
                    GoogleAnalyticsManager.Instance.LogScreenInFTUE("Court Selection Screen");
                });
                screenNameCache = screenName;
            }

        }

        /// <summary>
        /// Prefixes the name with "(SWIPE) " when Swipe is the enabled mode and "(FLICK) "
        /// otherwise, then sends it only while the tutorial is ENABLED.
        /// </summary>
        public void send3BasketMetrics(string screenName)
        {
            string modePrefix = ((DashboardManager.Instance.dashboardInfo.UserProfileData.UserStats.ENABLED_SHOOT_MODE).CompareTo((int)ShootMode.Swipe + string.Empty) != 0) ? "(FLICK) " : "(SWIPE) ";
            screenName = modePrefix + screenName;
            sendFTURE_Metrics(screenName);
        }
        #endregion FTUE Metrics

        #region CredBoost
        /// <summary>
        /// Passes the tap to the cred boost manager, then broadcasts REM_COACH_CREDBOOST, which
        /// reverses the object toggles of DISP_COACH_CREDBOOST.
        /// </summary>
        public void onTransparentCredBoostClicked()
        {
            UIManager.Instance.gameUIManager.credboostManager.OnCredBoostClick();
            AllListeners.Instance.coachMsgsListener.ForEach((x) =>
            {
                x.onMsgEvent(CoachMsgEvents.REM_COACH_CREDBOOST);
            });
        }
        #endregion

        #endregion

        #endregion

        #endregion
       }
}
