/*
 * Shows a short-lived achievement popup. ShowValue fills in the name, a description with the
 * current star's target count, and filled or empty stars. Start then plays the popup out: it lives
 * for two DisableTime periods, an Animator Disable flag starts its exit, and the object is
 * destroyed. Disabling it earlier destroys it too.
 */
using UnityEngine;
using System.Collections;
using com.quavovel.bball.data;
using com.quavovel.util;
using com.quavovel.bball.play.manager;
using com.quavovel.bball.manager;
using UnityEngine.UI;
using com.quavovel.bball.util;
using static com.quavovel.bball.api.achievementStatusData;
using com.quavovel.bball.api;

namespace com.quavovel.bball.achievement
{
    public class AchievementPrefabManager : BMonoBehaviour
    {
        public float DisableTime;
        public AnimationClip clip;
        private AchievementPrefabZone _azone;

        public AchievementPrefabZone aZone
        {
            get
            {
                if (_azone == null)
                {
                    _azone = GetComponent<AchievementPrefabZone>();
                }
                return _azone;
            }
        }

        /// <summary>
        /// Runs as a coroutine. After DisableTime seconds it sets the Animator's Disable bool, and
        /// after another DisableTime it destroys the object, so with DisableTime 2 the popup is
        /// gone at about 4 seconds.
        /// </summary>
        IEnumerator Start()
        {
            yield return new WaitForSeconds(DisableTime);
            GetComponent<Animator>().SetBool("Disable", true);
            yield return new WaitForSeconds(DisableTime);
            Destroy(gameObject);
        }

        void OnEnable()
        {
            // Audio is all or nothing: any nonzero game sound volume plays the popup at full
            // volume, and zero mutes it.
            if (Singleton<GameAudioManager>.Instance.getSoundVolume() != 0)
                GetComponent<AudioSource>().volume = 1;
            else
                GetComponent<AudioSource>().volume = 0;
        }

        void OnDisable()
        {
            Destroy(gameObject);
        }

        public void ShowValue(achievementStatus item, Achievements achItemsData, int achIndex, int starsAchieved)
        {
            aZone.Name.text = achItemsData.AchievementPanelIdentity.Name;

            // starsAchieved must be at least 1, because the criteria comes from partition
            // starsAchieved - 1; for example, 2 stars reads partition 1.
            int currentStarReqAmt = Singleton<UIManager>.Instance.getAchievementData <Achievements>(achDataRetType.dataInfoContainer, achIndex).achievementPartitions[starsAchieved - 1].criteria;
            aZone.Description.text = makeDescription(currentStarReqAmt, achItemsData);

            for (int i = 0; i < aZone.stars.Length; i++)
            {
                if (i <= (starsAchieved -1))
                {
                    aZone.stars[i].star_Holder.sprite = aZone.FillStar;
                }
                else
                {
                    aZone.stars[i].star_Holder.sprite = aZone.EmptyStar;
                }
            }
        }

        string makeDescription(int pointReqForNextStar, Achievements achievementData)
        {
            string desc = string.Empty;
            // The count replaces UIManager's placeholder token. Counts of 1 or less drop the whole
            // ^S marker and larger counts drop only the ^, so GAME^S becomes GAME for 1 and GAMES
            // for 3.
            if (pointReqForNextStar <= 1)
            {
                desc = achievementData.AchievementPanelIdentity.Description.Replace(Singleton<UIManager>.Instance.getAchievementData <string>(achDataRetType.asterik, 0), pointReqForNextStar.ToString()).Replace("^S", string.Empty);
            }
            else
            {
                desc = achievementData.AchievementPanelIdentity.Description.Replace(Singleton<UIManager>.Instance.getAchievementData <string>(achDataRetType.asterik, 0), pointReqForNextStar.ToString()).Replace("^", string.Empty);
            }
            return desc;
        }
    }
}
