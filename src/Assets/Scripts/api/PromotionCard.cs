/*
 * Describes shop promotions as data that is read-only at runtime: each property only returns a
 * field filled by Unity serialization. PromotionsData is a ScriptableObject asset. It holds
 * PromotionShopCategory entries, each pairing a shop item type with its PromotionCard array, plus
 * a list of promotion image names.
 */
using UnityEngine;
using System;

using com.quavovel.bball.util;

namespace com.quavovel.bball.api
{
    /// <summary>
    /// One promotion for a shop card: a tag, integer percentage changes to cost and value, and a
    /// promo text.
    /// </summary>
    [Serializable]
    public class PromotionCard
    {
        [SerializeField]
        private PromotionTagType tag;
        [SerializeField]
        private int costChangePercentage;
        [SerializeField]
        private int valueChangePercentage;
        [SerializeField]
        private string promoText;

        public PromotionTagType Tag
        {
            get { return tag; }
        }

        public int CostChangePercentage
        {
            get { return costChangePercentage; }
        }

        public int ValueChangePercentage
        {
            get { return valueChangePercentage; }
        }

        public string PromoText
        {
            get { return promoText; }
        }
    }

    [Serializable]
    public class PromotionShopCategory
    {
        [SerializeField]
        private ShopItemType cardType;  //row-1 (category-1)
        [SerializeField]
        private PromotionCard[] cardPromotions; //columns (cardsPerCategory-3)

        public PromotionCard[] CardPromotions
        {
            get { return cardPromotions; }
        }

        public ShopItemType CardType
        {
            get { return cardType; }
        }
    }

    /// <summary>
    /// There are no setters, so these arrays are edited only in the asset. The getters return the
    /// stored arrays themselves, so changing their elements changes the loaded data.
    /// </summary>
    [Serializable]
    public class PromotionsData :ScriptableObject
    {
        [SerializeField]
        private PromotionShopCategory[] shopCardPromotions;
        [SerializeField]
        private string[] promotionImageNames;
        
        public PromotionShopCategory[] ShopCardPromotions
        {
            get { return shopCardPromotions; }
        }

        public string[] PromotionImageNames
        {
            get { return promotionImageNames; }
        }
    }
}
