/*
 * Arena data keys; arenaInfoContainer aliases dataInfoContainer at 0.
 */
using UnityEngine;

namespace com.quavovel.bball.util
{
    public enum arenaDataRetType
    {
        dataInfoContainer,
        arenaCount,
        arenaInfoContainer = dataInfoContainer
    }
}
