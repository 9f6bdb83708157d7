using UnityEngine;
using com.quavovel.util;

namespace com.quavovel.bball.ui.achievement
{
    // The achievements screen: its panel, the list content and the prefabs of its rows.
    public class AchievementUIZone : BZone
    {
        public GameObject AchievementUIPanel;
        public GameObject Content;
        public GameObject acheivementPrefab;
        public GameObject FbLoginAchievementPanel;
        public GameObject achievementCompletePrefab;

        public override void resetZoneState()
        {
            AchievementUIPanel.SetActive(false);
        }
    }
}
