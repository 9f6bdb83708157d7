/*
 * M2G data keys for map and bracket data, map count, unlock level and ticket info.
 */
using UnityEngine;

namespace com.quavovel.bball.util
{
    public enum m2GDataRetType
    {
        m2gMapDataType,
        m2gMapNodeDataType,
        m2gMapDataCount,
        unlockLevel,
        ticketInfo,
        m2gBracketDataType,
        m2gBracketNodeDataType
	}
}
