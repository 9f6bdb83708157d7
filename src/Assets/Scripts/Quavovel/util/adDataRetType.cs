/*
 * Ad data lookup keys; adInfoContainer aliases dataInfoContainer, both 0.
 */
using UnityEngine;

namespace com.quavovel.bball.util
{
    public enum adDataRetType
    {
		dataInfoContainer,
		adInfoContainer = dataInfoContainer
    }
}
