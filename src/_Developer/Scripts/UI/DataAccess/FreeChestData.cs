/*
 * Serializable holder for a free bag's hours, criteria and bag types.
 */
using com.quavovel.bball.util;
using UnityEngine;

[System.Serializable]
public class FreeBagData
{
    public float hoursToStart;
    public float criteria;
    public RewardBagType[] bagType;
}
