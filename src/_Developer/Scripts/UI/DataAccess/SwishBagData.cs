/*
 * Serializable holder for a swish bag's integer criteria and hours.
 */
using com.quavovel.bball.util;
using UnityEngine;


[System.Serializable]
public class SwishBagData
{   public int criteria;
    public float hoursToStart;
}
