/*
 * Drives the loading screen: after a 1.5 second splash it fades the splash out and the loading
 * image in. It also hands its progress widgets to AssetBundleManager and ticks a simulated
 * progress value added to the bundle total. It listens for scene loads, where a gameplay scene
 * hides the loading image and stops the fades, and for the update popup, which hides all loading
 * UI. Listener registration happens in Start and is undone in OnDestroy.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using com.quavovel.util;
using com.quavovel.bball.api;
using com.quavovel.bball.ui;
using com.quavovel.bball.listener;
using UnityEngine.UI;

namespace com.quavovel.bball.manager
{
    public class LoadingManager : BManager, SceneLoadedListener, IUpdatePopupListener
    {
        public float timeSlap;
        /// <summary>
        /// Alpha of the splash background, lowered toward zero in Update.
        /// </summary>
        float fadeOut = 1;
        float fadeOut2 = 1;
        private int index;
        bool hideSplash = false;
        bool musicFlag = true;
        bool hideLoadingImangeVideoLauncher = false;
        /// <summary>
        /// Step weight for the simulated progress; it counts down from 100 and never drops below 1.
        /// </summary>
        int counter = 100;
        /// <summary>
        /// Alpha of the loading image, raised toward one in Update.
        /// </summary>
        float fadeIn = 0f;

        LoadingZone _mZone;
        public LoadingZone mZone
        {
            get
            {
                if (_mZone == null)
                {
                    _mZone = GetComponent<LoadingZone>();
                }
                return _mZone;
            }
        }

        bool isSoundIntiallyOn;
        int initialSoundFlag;

        public void OnSceneLoad(string sceneName)
        {
            // Start passes the lowercased scene name, so any name containing "gameplay" in any
            // case matches.
            if (sceneName.Contains("gameplay"))
            {
                // Setting this stops the splash and loading image fades in Update.
                hideLoadingImangeVideoLauncher = true;
                try
                {
                    if (mZone.loadingImage != null)
                    {
                        mZone.loadingImage.SetActive(false);
                    }
                }
                catch (System.Exception e)
                {

                }
            }
        }

        public void onUpdatePopupDisplay()
        {
            // Only the object named exactly "LoadingManager" reacts, so other instances keep their
            // loading UI.
            if (this.name.Equals("LoadingManager"))
            {
                mZone.loadingImage.SetActive(false);
                mZone.progressBar.SetActive(false);
                mZone.progressBarBg.SetActive(false);
                mZone.abshow.SetActive(false);
                mZone.loadingText.SetActive(false);
                mZone.percShow.SetActive(false);
                // Stopping the repeating call keeps it from showing the progress widgets again.
                CancelInvoke("ShowLoadSceneDummy");
            }
        }

        void OnEnable()
        {
            initialSoundFlag = PlayerPrefs.GetInt(PrefsConsts.SOUND);
        }
        void OnDisable()
        {
        }

        /// <summary>
        /// Stops the simulated ticking and pins the bar and text at 100%.
        /// </summary>
        public void DisableLoadingScreen()
        {
            CancelInvoke("ShowLoadSceneDummy");
            mZone.progressBar.fillAmount = 1;
            mZone.percShow.text = "100%";
        }

        void Start()
        {
            DashboardManager.Instance.dashboardInfo.init();

            AllListeners.Instance.Add<SceneLoadedListener>(AllListeners.Instance.sceneLoadListener, this);
            AllListeners.Instance.Add<IUpdatePopupListener>(AllListeners.Instance.updatePopupListener, this);
            string sceneName = SceneManager.GetActiveScene().name.ToLower();
            // The broadcast goes to every registered listener, this one included, so the initial
            // scene name is handled right away.
            AllListeners.Instance.sceneLoadListener.ForEach(x => { x.OnSceneLoad(sceneName); });

            // The splash is held for 1.5 seconds before fading and progress begin.
            Invoke("RemoveSplash", 1.5f);
        }

        void OnDestroy()
        {
            AllListeners.Instance.Remove<SceneLoadedListener>(AllListeners.Instance.sceneLoadListener, this);
            AllListeners.Instance.Remove<IUpdatePopupListener>(AllListeners.Instance.updatePopupListener, this);
        }

        void RemoveSplash()
        {
            hideSplash = true;

            // The widgets are handed over only if AssetBundleManager has no loading text yet, so a
            // later instance does not replace them.
            if (!AssetBundleManager.Instance.loadingText)
            {
                AssetBundleManager.Instance.loadingText = mZone.abshow;
                AssetBundleManager.Instance.percText = mZone.percShow;
                AssetBundleManager.Instance.progressBar = mZone.progressBar;
                // A weight of 0.7 is set for asset bundle progress here.
                AssetBundleManager.Instance.progressWeightage_AssetBundle = 0.7f;
                mZone.abshow.text = UIData.Instance.loadingTexts[0].ToUpper();
                // Ticks every 0.2 seconds with no initial delay until cancelled.
                InvokeRepeating("ShowLoadSceneDummy", 0f, 0.2f);
            }
        }

        /// <summary>
        /// Highest progress shown so far; the bar is only moved forward.
        /// </summary>
        float oldFillAmount = 0;
        void ShowLoadSceneDummy()
        {
            try
            {
                mZone.progressBar.SetActive(true);
                mZone.progressBarBg.SetActive(true);
                mZone.VidLauncher.SetActive(true);
            }
            catch (System.Exception e)
            {

            }
            // Adds frame delta × 0.002 × counter: with a delta of 0.016 and counter 100 that is
            // 0.0032, shrinking as the counter falls.
            AssetBundleManager.Instance.progressFromScene += Time.deltaTime * 0.002f * (counter);
            counter--;

            if (counter <= 0)
            {
                counter = 1;
            }

            // Once the simulated part reaches 0.18 it drops back to 0.12, so it wobbles within
            // that range instead of growing without bound.
            if (AssetBundleManager.Instance.progressFromScene >= 0.18f)
            {
                AssetBundleManager.Instance.progressFromScene = 0.12f;
            }
            // The shown value is the bundle total plus the simulated part, capped at 1.
            float progress = AssetBundleManager.Instance.total + AssetBundleManager.Instance.progressFromScene;
            if (progress > 1)
                progress = 1;

            if(oldFillAmount < progress)
            {
                oldFillAmount = progress;
                mZone.progressBar.fillAmount = progress;
                var v = progress * 100;
                // Below 10 the format "0" gives e.g. 5.34 → "5%"; from 10 up "00" gives e.g. 45.6
                // → "46%".
                string zero = v >= 10 ? "00" : "0";
                mZone.percShow.text = v.ToString(zero) + "%";
            }
        }

        void Update()
        {
            try
            {
                // Fades run only after the splash delay and until a gameplay scene has loaded.
                if (hideSplash && !hideLoadingImangeVideoLauncher)
                {
                    if (fadeOut > 0)
                    {
                        // Each frame moves alpha by transitionSpeed, so the fade length depends on
                        // frame rate.
                        fadeOut -= mZone.transitionSpeed;
                        mZone.splashBg.color = new Color(1, 1, 1, fadeOut);
                    }
                    if (fadeIn < 1)
                    {
                        fadeIn += mZone.transitionSpeed;
                        mZone.loadingImage.color = new Color(1, 1, 1, fadeIn);
                    }
                }
            }
            catch(System.Exception e)
            {

            }
        }

        /// <summary>
        /// Disables the loading text, bar, bar background and both text labels, leaving their
        /// objects active.
        /// </summary>
        public void RemoveLoadingContents_UI()
        {
            mZone.loadingText.enabled = false;
            mZone.progressBar.enabled = false;
            mZone.progressBarBg.enabled = false;
            mZone.percShow.enabled = false;
            mZone.abshow.enabled = false;
        }
    }
}
