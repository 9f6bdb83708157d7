/*
 * Keys for achievement data lookups; achievementInfoContainer aliases dataInfoContainer at 0.
 */
using UnityEngine;

namespace com.quavovel.bball.util
{
    public enum achDataRetType
    {
        dataInfoContainer,
        achievementLength,
        achievementCompletePrefab,
        achievementPanelPrefab,
		asterik,
		requirementForStar,
		achievementInfoContainer = dataInfoContainer
    }
}
