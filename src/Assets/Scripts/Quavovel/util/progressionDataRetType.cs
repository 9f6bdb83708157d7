/*
 * Progression keys for level and title containers and counts.
 */
using UnityEngine;

namespace com.quavovel.bball.util
{
    public enum progressionDataRetType
    {
        levelDataInfoContainer,
        titleDataInfoContainer,
        levelCount,
        titleCount
    }
}
