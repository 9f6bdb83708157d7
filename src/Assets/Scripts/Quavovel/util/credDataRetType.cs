/*
 * Cred data keys; credInfoContainer aliases dataInfoContainer at 0.
 */
using UnityEngine;

namespace com.quavovel.bball.util
{
    public enum credDataRetType
    {
		dataInfoContainer,
		credInfoContainer = dataInfoContainer
    }
}
