/*
 * In-app data keys for hard and soft currency containers, the data array, and counts.
 */
using UnityEngine;

namespace com.quavovel.bball.util
{
    public enum inAppDataRetType
    {
        inAppHardCurrencyInfoContainer,
        inAppSoftCurrencyInfoContainer,
        inAppDataArray,
        inAppHardCurrencyCount,
        inAppSoftCurrencyCount
	}
}
