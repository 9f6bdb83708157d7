/*
 * M2G popup kinds; the trailing comma adds no member.
 */
using UnityEngine;

namespace com.quavovel.bball.util
{
    public enum M2GPopupType
    {
        BRACKET_OPEN,
        M2G_OVER,
        M2G_LOCKED,
        M2G_OPEN_INFO,
        M2G_BEGIN_MARCH,
    }
}
