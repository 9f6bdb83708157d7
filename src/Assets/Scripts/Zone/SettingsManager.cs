using UnityEngine;
using com.quavovel.bball.api;
using com.quavovel.bball.ui;
using com.quavovel.bball.util;
using com.quavovel.util;

namespace com.quavovel.bball.manager
{
    /*
     * The settings screen (SettingsZone): sound, music, the power meter side, the shoot mode and the Facebook button.
     * Sound, music and power meter side are kept in PlayerPrefs (1 = on / left); the shoot mode is the profile's.
     */
    [RequireComponent(typeof(SettingsZone))]
    public class SettingsManager : BMonoBehaviour
    {
        const string SWIPE_MODE = "0";
        const string FLICK_MODE = "1";

        private SettingsZone _sZone;
        public SettingsZone sZone
        {
            get
            {
                if (_sZone == null)
                {
                    _sZone = GetComponent<SettingsZone>();
                }
                return _sZone;
            }
        }

        // At launch: sound and music are on until the player turns them off; the power meter is on the right.
        public void setInitialSettings()
        {
            if (!PlayerPrefs.HasKey(PrefsConsts.SOUND))
            {
                PlayerPrefs.SetInt(PrefsConsts.SOUND, 1);
            }
            if (!PlayerPrefs.HasKey(PrefsConsts.MUSIC))
            {
                PlayerPrefs.SetInt(PrefsConsts.MUSIC, 1);
            }
            if (!PlayerPrefs.HasKey(PrefsConsts.POWERMETER))
            {
                PlayerPrefs.SetInt(PrefsConsts.POWERMETER, 0);
            }

            Singleton<GameAudioManager>.Instance.muteSound(!isSoundOn());
            Singleton<GameAudioManager>.Instance.muteMusic(!isMusicOn());
            sZone.version.text = "V " + Application.version;
            refreshScreen();
        }

        // Once the profile is loaded: the tutorial state and the profile's settings (shoot mode, Facebook login).
        public void setFtueStatusFromDashboard()
        {
            DashboardInfo info = Singleton<DashboardManager>.Instance.dashboardInfo;
            PlayerPrefs.SetInt(PrefsConsts.FTUE_ENABLED, info.isFTUE_Enabled() ? 1 : 0);
            GameManager.Instance.tutorialType = info.isFTUE_Enabled() ? Tutorial.ENABLED : Tutorial.DISABLED;
            refreshScreen();
            refreshProfileSettings();
        }

        public void setSettingScreen(bool status)
        {
            gameObject.SetActive(status);
            sZone.settingScreen.SetActive(status);
            if (status)
            {
                refreshScreen();
                refreshProfileSettings();
                GoogleAnalyticsManager.Instance.LogScreen("Settings Screen");
            }
        }

        public bool isPowerMeterLeft()
        {
            return PlayerPrefs.GetInt(PrefsConsts.POWERMETER, 0) == 1;
        }

        #region Buttons

        public void soundButtonPressed()
        {
            bool soundOn = !isSoundOn();
            PlayerPrefs.SetInt(PrefsConsts.SOUND, soundOn ? 1 : 0);
            Singleton<GameAudioManager>.Instance.muteSound(!soundOn);
            refreshScreen();
        }

        public void musicButtonPressed()
        {
            bool musicOn = !isMusicOn();
            PlayerPrefs.SetInt(PrefsConsts.MUSIC, musicOn ? 1 : 0);
            Singleton<GameAudioManager>.Instance.muteMusic(!musicOn);
            refreshScreen();
        }

        public void powerMeterButtonPressed(bool left)
        {
            PlayerPrefs.SetInt(PrefsConsts.POWERMETER, left ? 1 : 0);
            refreshScreen();
        }

        // swipe: shoot by swiping; otherwise by flicking the phone.
        public void shootModeButtonPressed(bool swipe)
        {
            userStatsData stats = Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserStats;
            string mode = swipe ? SWIPE_MODE : FLICK_MODE;
            stats.ENABLED_SHOOT_MODE = mode;
            stats.SELECTED_SHOOT_MODE = mode;
            Singleton<DashboardManager>.Instance.dashboardInfo.save(false);
            Singleton<DashboardManager>.Instance.recordSelectedShootMode(swipe ? ShootMode.Swipe.ToString() : ShootMode.Gesture.ToString());
            refreshProfileSettings();
        }

        // Logs out of Facebook, or logs in (with the profile synced first).
        public void fbButtonPressed()
        {
            if (Singleton<FacebookManager>.Instance.IsFBLoggedIn())
            {
                Singleton<FacebookManager>.Instance.sendFacebookLogoutRequest();
            }
            else
            {
                Singleton<FBLoginManager>.Instance.sendfacebookLoginRequest(null, true);
            }
        }

        #endregion

        bool isSoundOn()
        {
            return PlayerPrefs.GetInt(PrefsConsts.SOUND, 1) == 1;
        }

        bool isMusicOn()
        {
            return PlayerPrefs.GetInt(PrefsConsts.MUSIC, 1) == 1;
        }

        void refreshScreen()
        {
            bool soundOn = isSoundOn();
            sZone.audioInfo.soundOnPanel.SetActive(soundOn);
            sZone.audioInfo.soundOffPanel.SetActive(!soundOn);

            bool musicOn = isMusicOn();
            sZone.audioInfo.musicOnPanel.SetActive(musicOn);
            sZone.audioInfo.musicOffPanel.SetActive(!musicOn);

            bool left = isPowerMeterLeft();
            sZone.powermeter.leftPanel.SetActive(left);
            sZone.powermeter.rightPanel.SetActive(!left);
        }

        // The settings that come with the profile: shoot mode (left panel: swipe) and the Facebook login.
        void refreshProfileSettings()
        {
            bool swipe = Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserStats.ENABLED_SHOOT_MODE == SWIPE_MODE;
            sZone.shootMode.leftPanel.SetActive(swipe);
            sZone.shootMode.rightPanel.SetActive(!swipe);

            sZone.fb.loginStatusText.text = Singleton<FacebookManager>.Instance.IsFBLoggedIn() ? "LOGOUT" : "LOGIN";
        }
    }
}
