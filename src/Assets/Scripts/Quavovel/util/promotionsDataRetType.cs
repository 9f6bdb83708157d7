/*
 * Promotion data keys; promotionDataForType aliases promotionOnCard at 0.
 */
using UnityEngine;

namespace com.quavovel.bball.util
{
    public enum promotionsDataRetType
    {
        promotionOnCard,
        promotionOnType,
        promotionImageCount,
        promotionDataForType = promotionOnCard
    }
}
