/*
 * Empty type that only implements IInfo; it declares no members.
 */
using com.quavovel.football.util;
using com.quavovel.util;
using UnityEngine;

namespace com.quavovel.football.ui
{
    public class HUDInfo : IInfo
    {
    }
}
