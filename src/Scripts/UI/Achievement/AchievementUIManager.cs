using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using com.quavovel.util;
using com.quavovel.bball.achievement;
using com.quavovel.bball.manager;
using com.quavovel.bball.data;
using com.quavovel.bball.api;
using static com.quavovel.bball.api.achievementStatusData;
using com.quavovel.bball.util;

namespace com.quavovel.bball.ui.achievement
{
    public class AchievementUIManager : MonoBehaviour
    {
        private AchievementUIZone _mZone;

        public AchievementUIZone mZone
        {
            get
            {
                if (_mZone == null)
                {
                    _mZone = GetComponent<AchievementUIZone>();
                }
                return _mZone;
            }
        }

        private ScrollRect scrollRect;
        private bool wasFromProfile = false;
        bool achievementNumberMatch_AB_DB = false;
        void OnEnable()
        {
            GoogleAnalyticsManager.Instance.LogScreen("Achievement Screen");
        }

        void OnDisable()
        {
            // The ScrollRect is searched in inactive children too, since the panel may already be
            // hidden. Position 1 is the top, so the list reopens scrolled to the start.
            scrollRect = GetComponentInChildren<ScrollRect>(true);
            scrollRect.verticalNormalizedPosition = 1;
        }

        public void AchievementShowClicked()
        {
            int index = 1;

            //This check is just to avoid generating achievement panel more than once
            //Assumption is : at any instance the panel count for generated achievement panel would be always More than '1'
            //The first panel is FB promotion panel by default, which is always generated
            if (mZone.Content.transform.childCount <= index)
            {
                StartCoroutine(GenerateAchievementPanels());
            }
            else
            {
                // Child 0 is the FB panel, so child j shows data index k. Championship entries
                // have no panel, so k skips one. For example, if data 1 is a championship, child 2
                // shows data 2.
                for (int i = mZone.Content.transform.childCount, j = index, k = 0; j < i; j++, k++)
                {
                    if (Singleton<UIManager>.Instance.getAchievementData<Achievements>(achDataRetType.dataInfoContainer, k).Name.ToLower().Contains("championship"))
                    {
                        k = k + 1;
                    }
                    InitializeValues(mZone.Content.transform.GetChild(j).gameObject, k);
                }
            }
        }

        void OnDestroy()
        {
            // Closing cleanup also runs when this is destroyed.
            CancelButtonClicked();
        }

        public void CancelButtonClicked()
        {
            setAchievementScreen(false, false);
            mZone.resetZoneState();
            if (wasFromProfile)
            {
                Singleton<UIManager>.Instance.gameUIManager.profileManager.SetActive(wasFromProfile);
                
            }
            else GoogleAnalyticsManager.Instance.LogScreen("Home Screen");
        }

        public void setAchievementScreen(bool status, bool fromProfile = false)
        {
            mZone.AchievementUIPanel.SetActive(status);
            if (status)
            {
                // wasFromProfile is only updated when opening, so closing uses the value from the
                // last open.
                wasFromProfile = fromProfile;
                AchievementShowClicked();
            }
        }

        IEnumerator GenerateAchievementPanels()
        {
            GenerateFbLoginPanel();
            int achievementCount = Singleton<UIManager>.Instance.getAchievementData <int>(achDataRetType.achievementLength, 0);

            // Statuses must be padded before GeneratePanel reads them by index.
            checkAchievementCount_DB();

            for (int i = 0; i < achievementCount; i++)
            {
                GeneratePanel(i);
            }
            // All panels are built before the first yield, in the same frame this is started.
            yield return new WaitForEndOfFrame();
        }

        void GenerateFbLoginPanel()
        {
            GameObject fbPanel = Instantiate(mZone.FbLoginAchievementPanel);
            fbPanel.transform.SetParent(mZone.Content.transform, false);
            fbPanel.GetComponent<AchievementPanelPrefabZone>().isFBLoginAchievementPanel=true;
            // The FB panel is still created but disabled, so it keeps child slot 0 and the index
            // mapping in AchievementShowClicked holds.
            if (!Singleton<FBLoginManager>.Instance.ShowFbPromotion())
                fbPanel.SetActive(false);
        }

        void GeneratePanel(int index)
        {
            string title = Singleton<UIManager>.Instance.getAchievementData<Achievements>(achDataRetType.dataInfoContainer, index).Name.ToLower();

            // Championship achievements get no panel; AchievementShowClicked skips their data
            // index to match.
            if (title.Contains("championship"))
                return;

            GameObject panel = Instantiate(mZone.acheivementPrefab);
            panel.transform.SetParent(mZone.Content.transform , false);
            InitializeValues(panel, index);
        }

        void InitializeValues(GameObject Obj, int index)
        {
            Obj.GetComponent<AchievementPanelPrefabManager>().showValues(index);
        }

        public void checkAchievementCount_DB()
        {
            // Padding runs at most once per instance.
            if (!achievementNumberMatch_AB_DB)
            { 
                int achievementCount_AB = Singleton<UIManager>.Instance.getAchievementData <int>(achDataRetType.achievementLength, 0);
                int achievementCount_DB = Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.AchievementStatusData.AchievementStatus.Count;

                if (achievementCount_DB < achievementCount_AB)
                {
                    for (int index = 0; index < achievementCount_AB - achievementCount_DB; index++)
                    {
                        // Default statuses are appended so every achievement index has an entry;
                        // extra entries are never removed.
                        Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.AchievementStatusData.AchievementStatus.Add(new achievementStatus());
                    }
                }
                achievementNumberMatch_AB_DB = true;
            }
        }
    }
}
