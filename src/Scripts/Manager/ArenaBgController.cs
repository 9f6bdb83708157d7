/*
 * Shows a full-screen image for the selected arena over a black backdrop while the 3D court is
 * hidden, and cross-fades between arena images as the selection moves. Enabling loads the images
 * asynchronously. After Awake registers this object, the IArena move callbacks set currentId and
 * previouId and raise a direction flag, which Update then animates frame by frame. Disabling
 * restores the court and hides parentObj.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using com.quavovel.bball.listener;
using com.quavovel.bball.zone;
using UnityEngine.UI;
using com.quavovel.bball.api;
using com.quavovel.bball.play.manager;
using com.quavovel.util;

namespace com.quavovel.bball.manager
{
    /// <summary>
    /// This class takes care of changing bg images accordint the arena.
    /// </summary>
    public class ArenaBgController : MonoBehaviour, IArena
    {
        public int areanBgPrefabs = 5;
        internal bool overrideMovement = false; /// This bool varible is used to override movement.
        private bool moveLeft = false, moveRight = false;
        /// <summary>
        /// Indices into arenaBgsGenerated for the image fading in and the image fading out.
        /// previouId may be -1 when moving right from the first arena.
        /// </summary>
        int currentId = 0, previouId = 0;
        /// <summary>
        /// Alpha is added once per Update call, so the fade length depends on frame rate. At the
        /// default of 0 the incoming image never becomes visible.
        /// </summary>
        public float fadingSpeed = 0f;
        float fadeOut = 0, fadeIn = 0;
        public GameObject blackbg;
        public List<Image> arenaBgsGenerated;
        public GameObject parentObj;

        public void instantiateArenaImages()
        {
            hide3d();

            // The callback runs once loading completes and shows the selected court's image at
            // full alpha. hide3d runs first so the black backdrop covers the court while loading.
            Singleton<UIManager>.Instance.LoadArenaBackgroundImages(
                () => {
                    /// This function updates the arena after loading is completed.
                    arenaBgsGenerated[GetComponent<ArenaZone>().arenaSelection.ControllerScript._SelectedCourt].SetActive(true);
                    arenaBgsGenerated[GetComponent<ArenaZone>().arenaSelection.ControllerScript._SelectedCourt].color = new Color(1, 1, 1, 1);
                }, false
                ); // invoke the function to load the arena backgriungs async.
        }

        public void unloadArenaImages()
        {
            if (arenaBgsGenerated.Count > 0)
            {
                for (int i = 0; i < arenaBgsGenerated.Count; i++)
                {
                    arenaBgsGenerated[i].sprite = null;
                    Destroy(arenaBgsGenerated[i].gameObject);
                }
            }
            // Destroy takes effect at the end of the frame, so clearing the list and unloading
            // assets wait a tenth of a second. Invoke finds the method by its name string, so
            // renaming unloadResources breaks this without any error.
            Invoke("unloadResources", .1f);
        }

        private void unloadResources() {
            arenaBgsGenerated.Clear();
            Resources.UnloadUnusedAssets();
        }

        void showArenaDirectWithoutMovement(int currentArenaId, int previouArenaId)
        {
            overrideMovement = false;
            FadeAll();
            currentId = currentArenaId;
            previouId = previouArenaId;
            // If the chosen arena is not the user's last played arena, its image is shown; for the
            // last played arena, the 3D court is shown instead.
            if (Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserStats.LastPlayedArena != currentId)
            {
                arenaBgsGenerated[currentId].SetActive(true);
                arenaBgsGenerated[currentId].color = new Color(1, 1, 1, 1);
            }
            else
            {
                show3d();
            }
        }

        public void MoveLeft(int currentArenaId, int previouArenaId) /// Is function starts the moving left
        {
            currentId = currentArenaId;
            previouId = previouArenaId;
            FadeAll();
            fadeIn = fadeOut = 0; //Reseting the values
            moveLeft = true; // Setting move left to true so that it runs the apt logic in update method
            moveRight = false; // Setting move right to false;
        }

        public void MoveRight(int currentArenaId, int previouArenaId) /// Is function starts the moving right
        {
            currentId = currentArenaId;
            previouId = previouArenaId;
            FadeAll();
            fadeIn = fadeOut = 0;  //Reseting the values
            moveRight = true; // Setting move right to true so that it runs the apt logic in update method
            moveLeft = false; // Setting move left to false;
        }

        public void OnEnable()
        {
            instantiateArenaImages();
        }

        public void OnDisable() {
            show3d();
            parentObj.SetActive(false);
        }

        /// <summary>
        /// Makes every image except the current and previous ones fully transparent without
        /// deactivating them, so only the two images in a transition can be seen.
        /// </summary>
        public void FadeAll() {
            for (int i = 0; i < arenaBgsGenerated.Count; i++) {
                if (i != currentId && i != previouId) {
                    arenaBgsGenerated [i].color = new Color (1, 1, 1, 0);
                }
            }
        }

        void Update()
        {
            // Trace with fadingSpeed 0.05. fadeIn climbs to about 1 over some 20 frames. fadeOut
            // starts at 0 and drops to -0.05 on the first frame, so the previous image is
            // deactivated at once and the new one fades in alone. The flags stay set after the
            // fade; the threshold checks simply stop changing anything.
            if (moveLeft)
            {
                /// Fading In
                if (fadeIn <= 1.0f)
                {
                    fadeIn += fadingSpeed;
                    arenaBgsGenerated[currentId].gameObject.SetActive(true);
                    arenaBgsGenerated[currentId].color = new Color(1, 1, 1, fadeIn);
                }

                if (fadeOut >= 0)
                {
                    fadeOut -= fadingSpeed;
                    if (previouId >= 0 && arenaBgsGenerated.Count > 0)
                    {
                        arenaBgsGenerated[previouId].gameObject.SetActive(true);
                        arenaBgsGenerated[previouId].color = new Color(1, 1, 1, fadeOut);  //Fading out
                    }
                    if (fadeOut <= 0)
                    {
                        arenaBgsGenerated[previouId].gameObject.SetActive(false);
                    }
                }
            }
            else if (moveRight)
            {
                /// Fading In
                if (fadeIn <= 1.0f)
                {
                    fadeIn += fadingSpeed;
                    arenaBgsGenerated[currentId].gameObject.SetActive(true);
                    arenaBgsGenerated[currentId].color = new Color(1, 1, 1, fadeIn);
                }

                if (fadeOut >= 0)
                {
                    fadeOut -= fadingSpeed;
                    // The previouId >= 0 checks cover onMoveRight from index 0, which passes -1 as
                    // the previous arena.
                    if (previouId >= 0 && arenaBgsGenerated.Count > 0)
                    {
                        arenaBgsGenerated[previouId].gameObject.SetActive(true);
                        arenaBgsGenerated[previouId].color = new Color(1, 1, 1, fadeOut);  //Fading out
                    }
                    if (fadeOut <= 0 && previouId >= 0)
                    {
                        arenaBgsGenerated[previouId].gameObject.SetActive(false);
                    }
                }
            }
        }

        #region IArena implementation

        public void onChangedArenaLoadingCompleted()
        {
        }

        public void onArenaChangedStarted()
        {
        }

        public void onArenaSelected(int index)
        {
            PlayerPrefs.SetInt(PrefsConsts.NEW_ARENA_UNLOCKED, 0);
        }

        public void onMoveLeft(int index) {
            GoogleAnalyticsManager.Instance.LogEvent(TrackingCategory.ShootOut.ToString(), "Arena " + (index+1) + string.Empty);
            // Moving left passes index + 1 as the previous image, so the move only runs when that
            // index exists. With 5 images, index 4 logs the event but does not move.
            if (index < arenaBgsGenerated.Count - 1)
            {
                MoveLeft(index, index + 1);
            }
        }

        public void onMoveRight(int index) {
            GoogleAnalyticsManager.Instance.LogEvent(TrackingCategory.ShootOut.ToString(), "Arena " + (index + 1) + string.Empty);
            MoveRight(index, index - 1);
        }
        #endregion

        void Awake() {
            // Registers with the shared arena-change listener list so that the IArena callbacks
            // above reach this object.
            Singleton<AllListeners>.Instance.Add<IArena>(Singleton<AllListeners>.Instance.arenaChangeListener, this);
        }
        public void show3d() {
            // When the avatar rule manager's hide3d flag is set, show3d and hide3d both return at
            // once, leaving the court and backdrop as they are.
            if (BManager<ChallengeManager>.Instance.uiAvatarRuleManager.hide3d) {
                return;
            }
            Singleton<UIManager>.Instance.gameUIManager.showHideCourt(true);
            BManager<ChallengeManager>.Instance.teamManager.mZone.userAvatar.SetActive(true);
            blackbg.SetActive(false);
        }
        void hide3d() {
            if (BManager<ChallengeManager>.Instance.uiAvatarRuleManager.hide3d) {
                return;
            }
            // Hides the court and shows the black backdrop but leaves the user avatar untouched;
            // show3d turns the avatar back on.
            Singleton<UIManager>.Instance.gameUIManager.showHideCourt(false);
            blackbg.SetActive(true);
        }
    }
}
