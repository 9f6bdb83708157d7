/*
 * Holds the toast's name and description texts, the two star sprites and its star images.
 * Resetting the zone puts the empty sprite on every star, so each new achievement's stars start
 * blank before they are filled.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using com.quavovel.util;

namespace com.quavovel.bball.achievement
{
    // The "achievement complete" toast: name, description and its stars.
    public class AchievementPrefabZone : BZone
    {
        public Text Name;
        public Text Description;
        public Sprite FillStar;
        public Sprite EmptyStar;

        [Serializable]
        public class Star
        {
            public Image star_Holder;
        }
        /// <summary>
        /// Each entry wraps one Image so the inspector can list them. Every entry and its Image
        /// must be assigned, or resetZoneState fails.
        /// </summary>
        public Star[] stars;

        public override void resetZoneState()
        {
            for (int i = 0; i < stars.Length; i++)
            {
                stars[i].star_Holder.sprite = EmptyStar;
            }
        }
    }
}
