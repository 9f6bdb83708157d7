/*
 * Switches the game's arena. Court scenes are loaded additively and then made the active scene,
 * while environment prefabs held by the EnvironmentZone on the same object are either toggled or
 * instantiated under this transform. loadEnvironment records the loaded court's scene name in
 * currentCourt, and the sceneLoaded callback later reads it to choose the active scene.
 * enableEnvironment, instantiateEnvironment and destroyCurrentEnvironment share
 * currentEnvironment, so whichever ran last decides what the others hide or destroy. The
 * bottom-panel listener is registered in Awake and removed in OnDestroy, and the remaining helpers
 * fade arena images and forward data lookups to ItemsDataManager.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using com.quavovel.bball.util;
using com.quavovel.util;
using com.quavovel.protocol.events;
using com.quavovel.bball.listener;
using com.quavovel.bball.ui;
using com.quavovel.bball.zone;
using com.quavovel.bball.api;
using com.quavovel.bball.data;

namespace com.quavovel.bball.manager
{
    public class EnvironmentManager : Singleton<EnvironmentManager>, IBottomPanelClickListener, IUIListener
    {
        /// <summary>
        /// Scene name of the loaded court. While it is empty, loadEnvironment unloads nothing and
        /// setSceneActive switches nothing.
        /// </summary>
        private string currentCourt = string.Empty;        

        public VfxManager vfxManager;
        public GameObject currentEnvObj;

        public GameObject crowd;

        public GameObject currentEnvLights;
        public bool firstEnvLoaded = false;

        private GameObject currentEnvironment;
        /// <summary>
        /// Assigned in Start, so instantiateEnvironment called before Start parents the clone to
        /// null, which places it at the scene root.
        /// </summary>
        private Transform EnvironmentParentTransform;
        
        private EnvironmentZone _mZone;
        public EnvironmentZone mZone
        {
            // Looked up on first access and then cached; the zone must sit on this same
            // GameObject.
            get
            {
                if (_mZone == null)
                {
                    _mZone = GetComponent<EnvironmentZone>();
                }
                return _mZone;
            }
        }

        void Awake()
        {
            //listener.
            AllListeners.Instance.Add(AllListeners.Instance.bottomPanelClickListener, this);
            SceneManager.sceneLoaded += OnSceneLoaded;
        }

        void Start()
        {
            EnvironmentParentTransform = transform;
        }

        //Listener.
        void OnDestroy()
        {        
            AllListeners.Instance.Remove(AllListeners.Instance.bottomPanelClickListener, this);
        }

        // Called by the button to enable specific environment
        public void enableEnvironment(int environmentIndex)
        {
            // Hides whatever was last enabled or instantiated before the new environment is
            // picked.
            if (currentEnvironment != null)
            {
                currentEnvironment.SetActive(false);
            }

            // Out-of-range indexes are clamped rather than rejected, so a bad index shows the
            // first or last environment.
            environmentIndex = getIndexInBounds(environmentIndex);
            currentEnvironment = mZone.environmentArray[environmentIndex];            
            currentEnvironment.SetActive(true);

            //zone
            mZone.sharedHoopGameObject.SetActive(true);
        }

        // Called by the button to instantiate specific environment
        public void loadEnvironment(int envIndex)
        {
            AllListeners.Instance.arenaChangeListener.ForEach(x => x.onArenaChangedStarted());

            // Only an index inside courtArray whose scene differs from the loaded one triggers a
            // reload. Repeating the current court or passing a too-large index falls through to
            // the else branch.
            if (envIndex < mZone.courtArray.Length && currentCourt.CompareTo(mZone.courtArray[envIndex]) != 0)
            {
                if (!string.IsNullOrEmpty(currentCourt))
                {
                    // Moves the UI manager into the persistent scene before the old court scene is
                    // unloaded, so the unload cannot destroy it.
                    DontDestroyOnLoad(UIManager.Instance);
                    SceneManager.UnloadScene(currentCourt);
                }
                // Loaded additively and asynchronously; the active scene is switched later from
                // OnSceneLoaded, not here.
                SceneManager.LoadSceneAsync(mZone.courtArray[envIndex], LoadSceneMode.Additive);
                currentCourt = mZone.courtArray[envIndex];
                try
                {
                    int skyboxCount = mZone.skyboxArray.Length;
                    // Skybox and fog change only when this index also has a skybox. An index past
                    // the skybox array turns fog off and leaves the skybox as it was. Exceptions
                    // here are swallowed, so the court choice is still saved below.
                    if (envIndex < skyboxCount)
                    {
                        RenderSettings.skybox = mZone.skyboxArray[envIndex];
                    }
                    if (envIndex < skyboxCount)
                    {
                        RenderSettings.fog = true;
                        RenderSettings.fogColor = mZone.fogColors[envIndex];
                    }
                    else
                    {
                        RenderSettings.fog = false;
                    }
                }
                catch (System.Exception)
                {
                }
                // Saved both locally and in the user stats as the last played arena.
                PlayerPrefs.SetInt(PrefsConsts.COURT, envIndex);
                DashboardManager.Instance.dashboardInfo.UserProfileData.UserStats.LastPlayedArena = envIndex;
            }
            else
            {
                // in case of practice mode, small vs big area loading doesn't matter.
                if (GameManager.Instance.mode != GameMode.PRACTICE)
                {
                    AllListeners.Instance.arenaChangeListener.ForEach(x => x.onChangedArenaLoadingCompleted());
                    currentEnvObj.SetActive(false);
                }
            }

            // Both branches end here, so the loading screen is hidden even when no scene was
            // loaded.
            UIManager.Instance.EnvLoaded = true;
            UIManager.Instance.HideLoadingScreen();
        }

        public void changeAlpha(GameObject arena2DImage, bool increase, float waitTime)
        {
            StartCoroutine(changeAlpha_Coroutine(arena2DImage, increase, waitTime));
        }

        public  IEnumerator changeAlpha_Coroutine(GameObject arena2DImage, bool increase, float waitTime)
        {
            // changePerFrame is 1/20 = 0.05. Fade-in resets alpha to 0 and runs while frame counts
            // from 20 down to 0, which is 21 steps of +0.05. Fade-out first waits waitTime, then
            // runs 41 steps of -0.05 and destroys the object.
            int frame = 20;
            float changePerFrame = 1.0f / frame;
            if (increase)
            {
                arena2DImage.GetComponent<UnityEngine.UI.Image>().color = new Color(0, 0, 0, 0);
                while (frame >= 0)
                {
                    UnityEngine.UI.Image tempImage = arena2DImage.GetComponent<UnityEngine.UI.Image>();
                    tempImage.color = tempImage.color + new Color(0, 0, 0, changePerFrame);
                    frame--;
                    yield return new WaitForEndOfFrame();
                }
            }
            else
            {
                yield return new WaitForSeconds(waitTime);
                frame = 40;
                while (frame >= 0)
                {
                    UnityEngine.UI.Image tempImage = arena2DImage.GetComponent<UnityEngine.UI.Image>();
                    tempImage.color = tempImage.color - new Color(0, 0, 0, changePerFrame);
                    frame--;
                    yield return new WaitForEndOfFrame();
                }
                Destroy(arena2DImage);
            }
        }

        void OnSceneLoaded(Scene scene, LoadSceneMode mode)
        {
            // Deferred with a zero-delay Invoke instead of being called inline, so the switch runs
            // after this callback returns. Every loaded scene triggers it, but it always targets
            // currentCourt.
            Invoke("setSceneActive", 0);
        }

        public void setSceneActive()
        {
            if (currentCourt != string.Empty)
            {
                // The active scene receives newly created objects and supplies the lighting
                // settings, so the court has to be active once it is loaded.
                SceneManager.SetActiveScene(SceneManager.GetSceneByName(currentCourt));
            }
        }

        public void instantiateEnvironment(int environmentIndex)
        {
            // Unlike enableEnvironment, this creates a new copy and does not hide the previous
            // currentEnvironment.
            environmentIndex = getIndexInBounds(environmentIndex);
            currentEnvironment = Instantiate(mZone.environmentArray[environmentIndex]);
            currentEnvironment.transform.SetParent(EnvironmentParentTransform);
        }

        public void destroyCurrentEnvironment()
        {
            if (currentEnvironment != null)
            {
                Destroy(currentEnvironment);
            }
            // Cleared even when nothing was set, so a later enableEnvironment never tries to hide
            // a destroyed object.
            currentEnvironment = null;
        }

        public int getIndexInBounds(int environmentIndex)
        {
            // With four environments, 7 becomes 3 and -2 becomes 0.
            return Mathf.Clamp(environmentIndex, 0, mZone.environmentArray.Length - 1);
        }

        IEnumerator fogOnOff()
        {
            // Toggles fog on, then off, then on again, with a 3-second pause before each change.
            yield return new WaitForSeconds(3f);
            RenderSettings.fog = true;
            yield return new WaitForSeconds(3f);
            RenderSettings.fog = false;
            yield return new WaitForSeconds(3f);
            RenderSettings.fog = true;
        }

        public void onClickListener(ToggleBottom btn)
        {
            // Each of the four listed tabs hides the shared hoop; any other button value leaves it
            // as it is.
            switch (btn)
            {
                case ToggleBottom.Home:
                    //zone
                    mZone.sharedHoopGameObject.SetActive(false);
                    break;
                case ToggleBottom.None:
                    //zone
                    mZone.sharedHoopGameObject.SetActive(false);
                    break;
                case ToggleBottom.Shop:
                    // zone
                    mZone.sharedHoopGameObject.SetActive(false);
                    break;
                case ToggleBottom.Stash:
                    //zone
                    mZone.sharedHoopGameObject.SetActive(false);
                    break;
            }
        }

        public T getUnivData<T>(univDataRetType typeUniv, string id)
        {
            // The id overload passes index -1, and the index overload below passes an empty id.
            return ItemsDataManager.Instance.universityDataClass.ReturnUniversityData<T>(typeUniv, id , -1);
        }
        public T getUnivData<T>(univDataRetType typeUniv , int index = -1)
        {
            return ItemsDataManager.Instance.universityDataClass.ReturnUniversityData<T>(typeUniv,string.Empty,index);
        }
        public T getBallTierData<T>(ballDataRetType ballType , int index = -1)
        {
            return ItemsDataManager.Instance.ballDataClass.ReturnBallData<T>(ballType, index);
        }
    }
}
