/*
 * fbFriendAskGiftData aliases dataInfoContainer at 0; fbGift is 1.
 */
using UnityEngine;

namespace com.quavovel.bball.util
{
    public enum fbFriendDataRetType
    {
        dataInfoContainer,
        fbGift,
        fbFriendAskGiftData = dataInfoContainer
    }
}
