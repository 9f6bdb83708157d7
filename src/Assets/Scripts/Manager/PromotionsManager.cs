/*
 * Chooses and shows promotion pop-ups. updateActivePromotions builds a table keyed by the
 * promotion IDs in the user's profile and fills each entry with the matching Promotions definition
 * from ItemsDataManager. triggerPromotion then walks the profile list, skips claimed entries, and
 * tests each one against checkPromotionCriteria and the requested location. It shows the
 * highest-priority match on the UI canvas, marks it seen and syncs it back. The criteria read the
 * upper-case properties, which pull level, session count and Facebook state from other managers,
 * plus session counters set by callers. triggerPromotion returns false until
 * updateActivePromotions has filled the table.
 */
using System.Collections;
using com.quavovel.bball.api;
using com.quavovel.bball.data;
using com.quavovel.bball.manager;
using com.quavovel.bball.util;
using com.quavovel.util;
using UnityEngine;
using UnityEngine.Events;

public class PromotionsManager : Singleton<PromotionsManager>
{
    /// <summary>
    /// Keys are PromotionIDs from the profile. A value stays string.Empty until a definition with
    /// that ID is found, and such an entry later casts to null and fails the criteria.
    /// </summary>
    private Hashtable activePromotions;
    public Hashtable ActivePromotions
    {
        get { return activePromotions; }
    }
    
    private int lEVEL = 1;
    public int LEVEL
    {
        get
        {
            // The level is recomputed from the profile XP on every read; the backing field only
            // holds the last result.
            lEVEL = Singleton<LevelManager>.Instance.getLevel(Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserStats.XP);
            return lEVEL;
        }
    }
    
    private int sTARTER_BAGS_PURCHASED = 0;
    public int STARTER_BAGS_PURCHASED
    {
        get { return sTARTER_BAGS_PURCHASED; }
        set { sTARTER_BAGS_PURCHASED = value; }
    }
        
    private int fB_CONNECTED = 0;
    public int FB_CONNECTED
    {
        // Yields 1 when logged in and 0 otherwise, so promotion targets compare against 0 or 1;
        // the backing field is not read.
        get
        {
            int fbCon = 0;
            if (Singleton<FacebookManager>.Instance.IsFBLoggedIn())
            {
                fbCon = 1;
            }
            return fbCon;
        }
    }
    
    public int FB_OLD_USER
    {
        // Same 0/1 encoding as FB_CONNECTED, taken from the dashboard's old-user flag.
        get
        {
            int val = 0;
            if (Singleton<DashboardManager>.Instance.dashboardInfo.isOldFBuser)
            {
                val = 1;
            }
            return val;
        }
    }
    
    private int fB_PERMISSION_SHOWN_IN_SESSION_COUNT = 0;
    public int FB_PERMISSION_SHOWN_IN_SESSION_COUNT
    {
        get { return fB_PERMISSION_SHOWN_IN_SESSION_COUNT; }
        set { fB_PERMISSION_SHOWN_IN_SESSION_COUNT = value; }
    }
    
    public int SESSION_COUNT
    {
        get
        {
            int sess = Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.SessionCount;
            return sess;
        }
    }
    
    private int mATCHES_THIS_SESSION = 0; 
    public int MATCHES_THIS_SESSION
    {
        get
        {
            mATCHES_THIS_SESSION = PlayerPrefs.GetInt(PrefsConsts.MATCHES_PLAYED_IN_SESSION, 0);
            return mATCHES_THIS_SESSION;
        }
        // The setter adds to the stored count instead of replacing it. If 3 is stored, assigning 2
        // stores 5. Writing MATCHES_THIS_SESSION += 1 reads 3 and assigns 4, which stores 7.
        set
        {
            int preMatch = PlayerPrefs.GetInt(PrefsConsts.MATCHES_PLAYED_IN_SESSION, 0);
            PlayerPrefs.SetInt(PrefsConsts.MATCHES_PLAYED_IN_SESSION, preMatch + value);
        }
    }
    
    private int sESSION_OFFERS_SHOWN = 0;
    public int SESSION_OFFERS_SHOWN
    {
        get { return sESSION_OFFERS_SHOWN; }
        set { sESSION_OFFERS_SHOWN = value; }
    }
    
    private int totalOffersSeen = 0;
    public int TotalOffersSeen
    {
        get { return totalOffersSeen; }
    }

    GameObject promoPopup;

    /// <summary>
    /// A positive argument adds to the total. Zero or a negative value counts profile entries
    /// already seen and adds that count to the current total without resetting it, so two such
    /// calls with 2 seen entries leave 4.
    /// </summary>
    public void updateSeenPromoCount(int incrementBy = 0)
    {
        if (incrementBy > 0)
        {
            totalOffersSeen += incrementBy;
        }
        else
        {
            if (Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.PromotionsInfo != null &&
                Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.PromotionsInfo.Count > 0)
            {
                foreach (var pInfo in Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.PromotionsInfo)
                {
                    // Any HasSeen value other than "0", including null, counts as seen.
                    if (pInfo.HasSeen != "0")
                    {
                        totalOffersSeen++;
                    }
                }
            }
        }
    }

    public void updateActivePromotions()
    {
        // The table is rebuilt on every call, so IDs no longer in the profile drop out.
        activePromotions = new Hashtable();
        if (Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.PromotionsInfo != null &&
            Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.PromotionsInfo.Count > 0)
        {
            activePromotions = new Hashtable();
            foreach (var pInfo in Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.PromotionsInfo)
            {
                // Hashtable.Add throws on a duplicate key, so the profile must not list the same
                // PromotionID twice.
                activePromotions.Add(pInfo.PromotionID, string.Empty);
            }
        }

        var promotionsData = Singleton<ItemsDataManager>.Instance.getPromotionsData();

        // Definitions are attached only to IDs already in the profile; definitions with other IDs
        // are ignored.
        foreach (var pData in promotionsData)
        {
            if (activePromotions.ContainsKey(pData.PromotionID))
            {
                activePromotions[pData.PromotionID] = pData;
            }
        }
    }

    private static UnityAction<string> promoSyncCallback;

    public bool triggerPromotion(string location)
    {
        if (activePromotions != null && activePromotions.Count > 0)
        {
            
                // pIndex and prX track the best candidate so far; prX starts at -1 so that
                // priority 0 can still win.
                int pIndex = 0;
                int prX = -1;
                bool hasFoundPromo = false;
                for (var index = 0;
                    index < Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.PromotionsInfo.Count;
                    index++)
                {
                    // The list is read directly because a non-empty table implies it was non-null
                    // when the table was last built.
                    var pInfo = Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.PromotionsInfo[
                        index];
                    if (pInfo.HasClaimed != "0")
                    {
                        continue;
                    }

                    // An ID with no definition, or one missing from the table, gives null here,
                    // and checkPromotionCriteria rejects null.
                    var prm = activePromotions[pInfo.PromotionID] as Promotions;

                    // CompareTo returns 0 only for equal strings, so the promotion's location must
                    // match the requested one exactly.
                    if ((checkPromotionCriteria(prm)) && prm.getPLoc().CompareTo(location) == 0)
                    {
                        // The comparison is strict, so ties keep the earlier entry: priorities 2,
                        // 5, 5 select index 1.
                        if (prm.PromoPopPriority > prX)
                        {
                            prX = prm.PromoPopPriority;
                            pIndex = index;
                        }

                        hasFoundPromo = true;
                    }
                }

                if (hasFoundPromo)
                {
                    var pInfo = Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.PromotionsInfo[pIndex];
                    var prm = activePromotions[pInfo.PromotionID] as Promotions;
                    // Each successful call instantiates a new pop-up; promoPopup holds only the
                    // latest one.
                    promoPopup =
                        Object.Instantiate(Singleton<UIManager>.Instance.mZone.promotionPrefab) as GameObject;
                    promoPopup.transform.SetParent(Singleton<UIManager>.Instance.mZone.UICanvas.transform, false);

                    promoPopup.GetComponent<PromoPopUpManager>().fillPromoRelatedValues(prm);
                    // Raising this count feeds the SESSION_OFFERS_SHOWN limits of later checks
                    // within the same session.
                    SESSION_OFFERS_SHOWN += 1;
                    pInfo.HasSeen = "1";
                    // The seen flag is written locally before syncing, and the sync result is
                    // ignored.
                    Singleton<DashboardManager>.Instance.syncPromoDetails(pInfo, (msg) => { });
                }

                return hasFoundPromo;
        }
        return false;
    }

    public void incrementSessionCount()
    {
    }

    /// <summary>
    /// Returns true when every configured target holds; a value of -1 means the target is unset and
    /// is skipped. With nothing configured, 0 of 0 is met and the method returns true.
    /// </summary>
    private bool checkPromotionCriteria(Promotions promo)
    {
        if (promo == null)
        {
            return false;
        }

        int totalMatches = DashboardManager.Instance.dashboardInfo.TOTAL_MATCHES();
        // At exactly 4 total matches, the starter-bag promotion skips every other criterion and
        // also sends an FTUE metric as a side effect.
        if (totalMatches == 4 && promo.PromotionID.CompareTo(PromotionsConst.ID_STARTERBAG) == 0)
        {
            Singleton<UIManager>.Instance.coachMsgsManager.sendFTURE_Metrics(GameConstants.FTUE_SHOW_STARTER_PACK_POPUP, true);
            
            return true;
        }

        // The Facebook-login promotion is never offered while around-the-world mode is
        // MARCH_TO_GLORY.
        if (promo.PromotionID.CompareTo(PromotionsConst.ID_FBLOGIN) == 0 && ChallengeManager.Instance.aroundTheWorldRuleManager.mode == AroundTheWorldMode.MARCH_TO_GLORY)
        {
            return false;
        }
        
        int totalCriteria = 0;
        int metCriteria = 0;
        if (promo.T_FB_CONNECTED != -1)
        {
            totalCriteria += 1;
            if (FB_CONNECTED == promo.T_FB_CONNECTED)
            {
                metCriteria += 1;
            }
        }
        if (promo.T_FB_OLD_USER != -1)
        {
            totalCriteria += 1;
            if (FB_OLD_USER == promo.T_FB_OLD_USER)
            {
                metCriteria += 1;
            }
        }
        // When both min and max are set, the value must equal both. Min 2, max 2 passes at 2,
        // while min 1, max 3 never passes. The same rule applies to level, starter bags, sessions
        // and offers shown.
        if (promo.T_FB_PERMISSION_SHOWN_IN_SESSION_COUNT_MIN != -1 &&
            promo.T_FB_PERMISSION_SHOWN_IN_SESSION_COUNT_MAX != -1)
        {
            totalCriteria += 1;
            if (FB_PERMISSION_SHOWN_IN_SESSION_COUNT == promo.T_FB_PERMISSION_SHOWN_IN_SESSION_COUNT_MIN
                && FB_PERMISSION_SHOWN_IN_SESSION_COUNT == promo.T_FB_PERMISSION_SHOWN_IN_SESSION_COUNT_MAX)
            {
                metCriteria += 1;
            }
        }
        else if (promo.T_FB_PERMISSION_SHOWN_IN_SESSION_COUNT_MIN != -1)
        {
            totalCriteria += 1;
            if (FB_PERMISSION_SHOWN_IN_SESSION_COUNT >= promo.T_FB_PERMISSION_SHOWN_IN_SESSION_COUNT_MIN)
            {
                metCriteria += 1;
            }
        }
        else if (promo.T_FB_PERMISSION_SHOWN_IN_SESSION_COUNT_MAX != -1)
        {
            totalCriteria += 1;
            if (FB_PERMISSION_SHOWN_IN_SESSION_COUNT <= promo.T_FB_PERMISSION_SHOWN_IN_SESSION_COUNT_MAX)
            {
                metCriteria += 1;
            }
        }
        if (promo.T_LEVEL_MIN != -1 && promo.T_LEVEL_MAX != -1)
        {
            totalCriteria += 1;
            if (LEVEL == promo.T_LEVEL_MIN
                && LEVEL == promo.T_LEVEL_MAX)
            {
                metCriteria += 1;
            }
        }
        else if (promo.T_LEVEL_MIN != -1)
        {
            totalCriteria += 1;
            if (LEVEL >= promo.T_LEVEL_MIN)
            {
                metCriteria += 1;
            }
        }
        else if (promo.T_LEVEL_MAX != -1)
        {
            totalCriteria += 1;
            if (LEVEL <= promo.T_LEVEL_MAX)
            {
                metCriteria += 1;
            }
        }
        if (promo.T_STARTER_BAGS_PURCHASED_MIN != -1 && promo.T_STARTER_BAGS_PURCHASED_MAX != -1)
        {
            totalCriteria += 1;
            if (STARTER_BAGS_PURCHASED == promo.T_STARTER_BAGS_PURCHASED_MIN &&
                STARTER_BAGS_PURCHASED == promo.T_STARTER_BAGS_PURCHASED_MAX)
            {
                metCriteria += 1;
            }
        }
        else if (promo.T_STARTER_BAGS_PURCHASED_MIN != -1)
        {
            totalCriteria += 1;
            if (STARTER_BAGS_PURCHASED >= promo.T_STARTER_BAGS_PURCHASED_MIN)
            {
                metCriteria += 1;
            }
        }
        else if (promo.T_STARTER_BAGS_PURCHASED_MAX != -1)
        {
            totalCriteria += 1;
            if (STARTER_BAGS_PURCHASED <= promo.T_STARTER_BAGS_PURCHASED_MAX)
            {
                metCriteria += 1;
            }
        }
        if (promo.T_SESSION_MIN != -1 && promo.T_SESSION_MAX != -1)
        {
            totalCriteria += 1;
            if (SESSION_COUNT == promo.T_SESSION_MIN
                && SESSION_COUNT == promo.T_SESSION_MAX)
            {
                metCriteria += 1;
            }
        }
        else if (promo.T_SESSION_MIN != -1)
        {
            totalCriteria += 1;
            if (SESSION_COUNT >= promo.T_SESSION_MIN)
            {
                metCriteria += 1;
            }
        }
        else if (promo.T_SESSION_MAX != -1)
        {
            totalCriteria += 1;
            if (SESSION_COUNT <= promo.T_SESSION_MAX)
            {
                metCriteria += 1;
            }
        }
        if (promo.T_SESSION_INTERVAL != -1)
        {
            totalCriteria += 1;
            // Passes on positive multiples of the interval: interval 3 passes at sessions 3, 6 and
            // 9. An interval of 0 throws DivideByZeroException once the session count is positive.
            if ((SESSION_COUNT > 0) && (SESSION_COUNT % promo.T_SESSION_INTERVAL == 0))
            {
                metCriteria += 1;
            }
        }
        if (promo.T_SESSION_OFFERS_SHOWN_MIN != -1 && promo.T_SESSION_OFFERS_SHOWN_MAX != -1)
        {
            totalCriteria += 1;
            if (SESSION_OFFERS_SHOWN == promo.T_SESSION_OFFERS_SHOWN_MIN
                && SESSION_OFFERS_SHOWN == promo.T_SESSION_OFFERS_SHOWN_MAX)
            {
                metCriteria += 1;
            }
        }
        else if (promo.T_SESSION_OFFERS_SHOWN_MIN != -1)
        {
            totalCriteria += 1;
            if (SESSION_OFFERS_SHOWN >= promo.T_SESSION_OFFERS_SHOWN_MIN)
            {
                metCriteria += 1;
            }
        }
        else if (promo.T_SESSION_OFFERS_SHOWN_MAX != -1)
        {
            totalCriteria += 1;
            if (SESSION_OFFERS_SHOWN <= promo.T_SESSION_OFFERS_SHOWN_MAX)
            {
                metCriteria += 1;
            }
        }
        
        // Every counted criterion must have been met; the check is all-or-nothing, not a majority.
        return (totalCriteria == metCriteria) ? true : false;
    }
}
