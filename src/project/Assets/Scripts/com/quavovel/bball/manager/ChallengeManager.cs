/*
 * Selects which rule manager drives the current challenge and starts it. setRuleManager only swaps
 * the active manager, while onChallengeSelect also prepares players and the arena for the profile
 * and UI screens before calling startChallenge on the chosen manager. The Space key in Update
 * sends an around-the-world selection through GameManager, and getRuleManager hands the active
 * manager to other code.
 */
using UnityEngine;

using com.talsavia.signal;
using com.quavovel.bball.manager;
using com.quavovel.bball.util;
using com.quavovel.bball.play.manager;
using com.quavovel.util;
using com.quavovel.bball.api;

namespace com.quavovel.bball.manager {
    public class ChallengeManager : BManager<ChallengeManager>
    {
        public UiAvatarRuleManager uiAvatarRuleManager;
        public AroundTheWorldRuleManager aroundTheWorldRuleManager;
        public PracticeRuleManager practiceRuleManager;
        public TutorialRuleManager tutorialRuleManager;
        public DribbleShootOutRuleManager dribbleShootOutRuleManager;
        public ThreePCRuleManager threePCRuleManager;
        public EnvironmentManager environmentManager;
        public TeamManager teamManager;

        public Transform bankShotTarget;
        public TimerController timerController;
        public Transform hoopShotTarget;
               
        /// <summary>
        /// Stays null until setRuleManager or onChallengeSelect runs, so getRuleManager returns
        /// null before either.
        /// </summary>
        private BRuleManager ruleManager;

        #region --- Public Method ---
        /// <summary>
        /// Any value without its own case, including PROFILE_CHANGE, falls back to the
        /// around-the-world manager; nothing is started here.
        /// </summary>
        public void setRuleManager(Challenge challenge)
        {
            switch (challenge)
            {
                case Challenge.UI:
                    ruleManager = uiAvatarRuleManager;
                    break;
                case Challenge.AROUND_THE_WORLD:
                    ruleManager = aroundTheWorldRuleManager;
                    break;
                case Challenge.PRACTICE:
                    ruleManager = practiceRuleManager;
                    break;
                case Challenge.TUTORIAL:
                    ruleManager = tutorialRuleManager;
                    break;
                case Challenge.THREE_POINTER:
                    ruleManager = threePCRuleManager;
                    break;
                default:
                    ruleManager = aroundTheWorldRuleManager;
                    break;
            }
        }

        public BRuleManager getRuleManager()
        {
            return ruleManager;
        }

        #endregion

        #region --- monobehaviour lifecycle ---
        private void Start()
        {
            // Replaces any reference already in this field with the TimerController on the same
            // GameObject.
            timerController = GetComponent<TimerController>();
        }

        private void Update()
        {
            if (Input.GetKeyDown(KeyCode.Space))
            {
                GameManager.Instance.onChallengeSelect(Challenge.AROUND_THE_WORLD);
            }
        }
        #endregion

        #region --- Slot Demo callbacks ---
        public void onChallengeSelect(Challenge challenge)
        {
            switch (challenge)
            {
                // Profile change and UI both use the avatar rule manager and create the user and
                // AI players before startChallenge runs.
                case Challenge.PROFILE_CHANGE:
                    ruleManager = uiAvatarRuleManager;
                    teamManager.createUserPlayer();
                    teamManager.createAiPlayer();
                    break;
                case Challenge.UI:
                    ruleManager = uiAvatarRuleManager;
                    teamManager.createUserPlayer();
                    teamManager.createAiPlayer();
                    if(GameManager.Instance.tutorialType == Tutorial.DISABLED)
                    {
                        // PlayerPrefs.GetInt returns 0 for a missing key, so without the flag the
                        // last played arena loads. The flag is cleared before loading, so the new
                        // arena is shown once and then recorded as the last played one.
                        if (PlayerPrefs.GetInt(PrefsConsts.NEW_ARENA_UNLOCKED) == 1)
                        {
                            PlayerPrefs.SetInt(PrefsConsts.NEW_ARENA_UNLOCKED, 0);
                            environmentManager.loadEnvironment(Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserStats.ArenaUnlocked);
                            Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserStats.LastPlayedArena = Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserStats.ArenaUnlocked;
                        }
                        else
                        {
                            environmentManager.loadEnvironment(Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserStats.LastPlayedArena);
                        }
                    }
                    else
                    {
                        // Any tutorial state other than DISABLED loads environment 4 regardless of
                        // saved arenas.
                        environmentManager.loadEnvironment(4);
                    }
                    break;
                case Challenge.AROUND_THE_WORLD:
                    ruleManager = aroundTheWorldRuleManager;
                    break;
                case Challenge.PRACTICE:
                    ruleManager = practiceRuleManager;
                    break;
                case Challenge.TUTORIAL:
                    ruleManager = tutorialRuleManager;
                    break;
                case Challenge.THREE_POINTER:
                    ruleManager = threePCRuleManager;
                    break;
                default:
                    ruleManager = aroundTheWorldRuleManager;
                    break;
            }
            // Runs for every case, so an unlisted challenge starts the around-the-world manager.
            ruleManager.startChallenge();
        }
        #endregion
    }
}
