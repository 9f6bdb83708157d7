/*
 * Keys for ball data lookups, from info containers and lengths to boost stats, arena rating and
 * wild ball probability, numbered 0 to 16 with no aliases.
 */
using UnityEngine;

namespace com.quavovel.bball.util
{
    public enum ballDataRetType
    {
        ballDataInfoContainer,
        ballTypeInfoContainer,
        ballTierInfoContainer,
        ballPowerMultiplier,
        ballTypeLength,
        ballLevelLength,
        ballPowerValues,
        ballTypeInfoArray,
        ballLevelInfoArray,
        ballCategoryArray,
        ballCategoryItem,
        ballTierLength,
        boostStat,
        boostFeelPoint,
        boostDuration,
        arenaRating,
        wildBallProbability
    }
}
