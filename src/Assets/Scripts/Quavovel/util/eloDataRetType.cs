/*
 * Elo data keys; eloGroupDataInfoContainer aliases eloGroupInfoContainer at 0, and eloGroupCount
 * is 2.
 */
using UnityEngine;

namespace com.quavovel.bball.util
{
    public enum eloDataRetType
    {
        eloGroupInfoContainer,
        eloScoreInfoContainer,
        eloGroupCount,
        eloGroupDataInfoContainer = eloGroupInfoContainer
    }
}
