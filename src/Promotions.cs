/*
 * Promotion definitions and per-promotion player status, both filled by Unity serialization into
 * private SerializeField fields. Promotions exposes display texts, a priority, a bag type and a
 * product id. It also converts its string threshold fields to ints on every read through
 * ParseThreshold, where -1 means the field is null. promotionsInfo stores, as strings and keyed by
 * promotion id, whether a promotion was seen and claimed. Properties without setters cannot be
 * assigned from outside the class, while those with setters let callers overwrite cost, reward,
 * currency and flag values at runtime.
 */
using System;
using UnityEngine;
using com.quavovel.bball.util;

namespace com.quavovel.bball.manager
{
    [Serializable]
    public class Promotions
    {
        [SerializeField] private string promotionID;
        [SerializeField] private string pLoc;
        [SerializeField] private string promoProductId;
        [SerializeField] private RewardBagType rewardBagType;
        [SerializeField] private string popupBgName;
        [SerializeField] private string promoPopTitle;
        [SerializeField] private string promoPopDesc;
        [SerializeField] private string promoPopCost;
        [SerializeField] private string promoPopActualCost;
        [SerializeField] private string promoPopReward;
        [SerializeField] private CurrencyType promoPopRewardCurrencyType;
        [SerializeField] private int promoPopPriority;
        [SerializeField] private bool isUniversityDependent;
        [SerializeField] private bool customizedPopUp;
        /// <summary>
        /// Limits are stored as text and read through the matching T_ properties, which parse on
        /// each access and cache nothing.
        /// </summary>
        [SerializeField] private string LEVEL_MIN;
        [SerializeField] private string LEVEL_MAX;
        [SerializeField] private string STARTER_BAG_PRCHSD_MIN;
        [SerializeField] private string STARTER_BAG_PRCHSD_MAX;
        [SerializeField] private string FB_CONNECTED;
        [SerializeField] private string FB_OLD_USER;
        [SerializeField] private string FB_PRMSSN_SHOWN_IN_SESN_MIN;
        [SerializeField] private string FB_PRMSSN_SHOWN_IN_SESN_MAX;
        [SerializeField] private string SESSION_MIN;
        [SerializeField] private string SESSION_MAX;
        [SerializeField] private string SESSION_INTERVAL;
        [SerializeField] private string SESSION_OFFERS_SHOWN_MIN;
        [SerializeField] private string SESSION_OFFERS_SHOWN_MAX;

        // Returns -1 when the value is missing, otherwise the parsed number (0 if not a number).
        private static int ParseThreshold(string value)
        {
            if (value == null)
            {
                return -1;
            }
            // Worked values: "12" gives 12, "-3" gives -3, "abc" gives 0, and "99999999999" gives
            // 0 because it overflows int. A stored "-1" comes back the same as a null field, and
            // "0" comes back the same as any text that cannot be parsed.
            int result = 0;
            // TryParse sets result to 0 when it fails, so its bool return is not needed.
            int.TryParse(value, out result);
            return result;
        }

        public string PromotionID
        {
            get { return promotionID; }
        }

        /// <summary>
        /// Every '*' in the stored id is replaced with Application.bundleIdentifier on each read,
        /// so with bundle id "a.b" the value "*.pack1" becomes "a.b.pack1". The setter stores the
        /// raw text, so a value set with '*' is expanded on the next get. A null id makes the
        /// getter throw.
        /// </summary>
        public string PromoProductId
        {
            get { return promoProductId.Replace("*", Application.bundleIdentifier); }
            set { promoProductId = value; }
        }

        /// <summary>
        /// Each T_ property returns ParseThreshold of its own string field, so any of them reads -1
        /// when that field is null.
        /// </summary>
        public int T_LEVEL_MIN
        {
            get { return ParseThreshold(LEVEL_MIN); }
        }

        public int T_LEVEL_MAX
        {
            get { return ParseThreshold(LEVEL_MAX); }
        }

        public int T_STARTER_BAGS_PURCHASED_MIN
        {
            get { return ParseThreshold(STARTER_BAG_PRCHSD_MIN); }
        }

        public int T_STARTER_BAGS_PURCHASED_MAX
        {
            get { return ParseThreshold(STARTER_BAG_PRCHSD_MAX); }
        }

        /// <summary>
        /// Flag-like fields are parsed like numeric limits, so their text must be a number to
        /// count; any other text reads as 0.
        /// </summary>
        public int T_FB_CONNECTED
        {
            get { return ParseThreshold(FB_CONNECTED); }
        }

        public int T_FB_PERMISSION_SHOWN_IN_SESSION_COUNT_MIN
        {
            get { return ParseThreshold(FB_PRMSSN_SHOWN_IN_SESN_MIN); }
        }

        public int T_FB_PERMISSION_SHOWN_IN_SESSION_COUNT_MAX
        {
            get { return ParseThreshold(FB_PRMSSN_SHOWN_IN_SESN_MAX); }
        }

        public int T_FB_OLD_USER
        {
            get { return ParseThreshold(FB_OLD_USER); }
        }

        public int T_SESSION_MIN
        {
            get { return ParseThreshold(SESSION_MIN); }
        }

        public int T_SESSION_MAX
        {
            get { return ParseThreshold(SESSION_MAX); }
        }

        public int T_SESSION_OFFERS_SHOWN_MIN
        {
            get { return ParseThreshold(SESSION_OFFERS_SHOWN_MIN); }
        }

        public int T_SESSION_OFFERS_SHOWN_MAX
        {
            get { return ParseThreshold(SESSION_OFFERS_SHOWN_MAX); }
        }

        public int T_SESSION_INTERVAL
        {
            get { return ParseThreshold(SESSION_INTERVAL); }
        }

        public string getPLoc()
        {
            return pLoc;
        }

        public void setPLoc(string pLoc)
        {
            // this is required because the parameter has the field's name; without it the
            // assignment would change only the parameter.
            this.pLoc = pLoc;
        }

        public string PromoPopTitle
        {
            get { return promoPopTitle; }
        }

        public string PromoPopDesc
        {
            get { return promoPopDesc; }
        }

        public string PromoPopCost
        {
            get { return promoPopCost; }
            set { promoPopCost = value; }
        }

        public string PromoPopReward
        {
            get { return promoPopReward; }
            set { promoPopReward = value; }
        }

        public string PromoPopActualCost
        {
            get { return promoPopActualCost; }
            set { promoPopActualCost = value; }
        }

        public CurrencyType PromoPopRewardCurrencyType
        {
            get { return promoPopRewardCurrencyType; }
            set { promoPopRewardCurrencyType = value; }
        }

        public bool IsUniversityDependent
        {
            get { return isUniversityDependent; }
            set { isUniversityDependent = value; }
        }

        public bool CustomizedPopUp
        {
            get { return customizedPopUp; }
            set { customizedPopUp = value; }
        }

        public string PopupBgName
        {
            get { return popupBgName; }
        }

        public int PromoPopPriority
        {
            get { return promoPopPriority; }
        }

        public RewardBagType RewardBagType
        {
            get { return rewardBagType; }
        }
    }

    /// <summary>
    /// HasSeen and HasClaimed are strings rather than bools, so whatever text callers store is kept
    /// as is. PromotionID has no setter and is filled only by serialization.
    /// </summary>
    [Serializable]
    public class promotionsInfo
    {
        [SerializeField] private string promotionID;
        [SerializeField] private string hasSeen;
        [SerializeField] private string hasClaimed;

        public string PromotionID
        {
            get { return promotionID; }
        }

        public string HasSeen
        {
            get { return hasSeen; }
            set { hasSeen = value; }
        }

        public string HasClaimed
        {
            get { return hasClaimed; }
            set { hasClaimed = value; }
        }
    }
}
