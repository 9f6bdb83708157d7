/*
 * Serves promotion shop data from a PromotionsData asset. The asset is loaded from Resources on
 * first access, unless one was registered earlier through registerPromotionsData. It is held in a
 * static field, so every instance of the manager shares it. getPromotionDataForCard picks what to
 * return from the return-type enum and converts the result to the caller's T with
 * Convert.ChangeType; it returns default(T) when no branch matches or the conversion throws.
 */
using com.quavovel.bball.api;
using com.quavovel.bball.util;
using com.quavovel.util;
using UnityEngine;

namespace com.quavovel.bball.manager
{
    public class PromotionsDataManager : Singleton<PromotionsDataManager>
    {
        private static PromotionsData _Instance = null;

        private static PromotionsData mInstance
        {
            get
            {
                if (_Instance == null)
                {
                    _Instance = Resources.Load("PromotionsData") as PromotionsData;
                }
                return _Instance;
            }

            // Null is ignored, so a registered asset can never be cleared back to the lazily
            // loaded one.
            set
            {
                if (value != null)
                {
                    _Instance = value;
                }
            }
        }

        public void registerPromotionsData(PromotionsData promoData)
        {
            mInstance = promoData;
        }

        /// <summary>
        /// index is read only for promotionDataForType and must then be a valid position in the
        /// matching category's CardPromotions; the default -1 suits only the other return types.
        /// </summary>
        public T getPromotionDataForCard<T>(promotionsDataRetType returnType, ShopItemType itemType, int index = -1)
        {
            T inst = default(T);
            if (returnType == promotionsDataRetType.promotionDataForType)
            {
                PromotionCard card = null;
                foreach (var item in mInstance.ShopCardPromotions)
                {
                    // The first category whose CardType matches wins; later duplicates are never
                    // seen.
                    if (item.CardType == itemType)
                    {
                        card = item.CardPromotions[index];
                        break;
                    }
                }
                try
                {
                    // Convert.ChangeType returns a non-IConvertible object unchanged only when T
                    // is exactly its runtime type, and returns null for a reference-type T when no
                    // card matched. Any failure is swallowed, leaving default(T).
                    inst = (T) System.Convert.ChangeType(card, typeof(T));
                }
                catch (System.Exception)
                {
                }
            }
            else if (returnType == promotionsDataRetType.promotionOnType)
            {
                PromotionShopCategory pCat = null;
                foreach (var item in mInstance.ShopCardPromotions)
                {
                    if (item.CardType == itemType)
                    {
                        pCat = item;
                        break;
                    }
                }
                try
                {
                    inst = (T) System.Convert.ChangeType(pCat, typeof(T));
                }
                catch (System.Exception)
                {
                }
            }
            else if (returnType == promotionsDataRetType.promotionImageCount)
            {
                // The count is an int, so T can be int or any type Convert can turn an int into,
                // such as long or string.
                int val = mInstance.PromotionImageNames.Length;
                try
                {
                    inst = (T) System.Convert.ChangeType(val, typeof(T));
                }
                catch (System.Exception)
                {
                }
            }
            return inst;
        }

        public string promotionImageName(int index)
        {
            // The index is not range-checked; an index outside PromotionImageNames throws.
            string rStr = mInstance.PromotionImageNames[index];
            return rStr;
        }
    }
}
