/*
 * Casual gear keys; casualCount aliases noOfSets, both 0.
 */
using UnityEngine;

namespace com.quavovel.bball.util
{
    public enum casualGearRetType
    {
        noOfSets,
        casualSet,
        allData,
        casualCount = noOfSets
    }
}
