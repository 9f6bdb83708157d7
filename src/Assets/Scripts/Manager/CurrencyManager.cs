/*
 * Changes the currency balances stored in the dashboard profile and mirrors them on the top bar.
 * Every change goes through getCurrency and setCurrency, which recognise only SOFT and HARD; other
 * types read as 0 and are never written. Each change is saved locally. Adding also reports to
 * currency tracking or optionally syncs, and spending notifies the achievement controllers.
 * showOnTopBar keeps at most one count-up coroutine per currency and stops it before starting
 * another or setting a final value.
 */
using System.Collections;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

using com.quavovel.bball.api;
using com.quavovel.bball.ui;
using com.quavovel.bball.util;
using com.quavovel.util;

namespace com.quavovel.bball.manager
{
    /*
     * Keeps the player's creds (SOFT) and diamonds (HARD) in the profile
     * (DashboardInfo.UserProfileData.UserStats) and shows them on the top bar.
     */
    public class CurrencyManager : Singleton<CurrencyManager>
    {
        /// <summary>
        /// The last count-up started for each currency, kept so the next display of that currency
        /// can stop it first.
        /// </summary>
        IEnumerator credCounter;
        IEnumerator diamondCounter;

        /**
         * Currency earned from a source: added to the profile, saved, reported to the
         * currency tracking API and, if display is on, counted up on the top bar over
         * the given number of frames.
         */
        public void addCurrency(CurrencySourceType source, CurrencyType type, int amount, bool display = true, int frames = 0)
        {
            // Zero or negative amounts change nothing and are neither saved nor tracked.
            if (amount <= 0)
            {
                return;
            }

            // The old value is kept so the top bar can count up from it. Example: 1,000 creds plus
            // 250 over 25 frames shows 1,010, 1,020 and so on up to 1,250.
            int oldValue = getCurrency(type);
            setCurrency(type, oldValue + amount);
            Singleton<DashboardManager>.Instance.dashboardInfo.save(false);

            Singleton<DashboardManager>.Instance.sendCurrencyTrackingRequest(new CurrencyTracker(source, type, amount), null);

            if (display)
            {
                // With frames at its default of 0, the new total is shown at once.
                showOnTopBar(type, oldValue, getCurrency(type), frames);
            }
        }

        /**
         * Currency added to the profile only; the caller shows it when it wants to.
         */
        public void addCurrencyNoDisplay(CurrencyType type, int amount, bool saveData = true, bool syncData = false)
        {
            if (amount <= 0)
            {
                return;
            }

            // Unlike addCurrency, this sends no tracking request and does not touch the top bar.
            setCurrency(type, getCurrency(type) + amount);

            if (saveData)
            {
                Singleton<DashboardManager>.Instance.dashboardInfo.save(false);
            }

            if (syncData)
            {
                // The sync callback is empty, so its result is not acted on here.
                Singleton<DashboardManager>.Instance.sendSyncDataRequest(delegate (string result) { }, (int)Sync_Type.UserStats);
            }
        }

        /**
         * Spends currency: taken from the profile only when there is enough of it.
         * Spent creds and diamonds count towards the spending achievements.
         */
        public void subtractCurrency(CurrencyType type, int amount)
        {
            if (amount <= 0)
            {
                return;
            }

            // A shortfall only logs a warning. The method returns nothing, so a caller can learn
            // of the refusal only by calling isCurrencySufficientForPurchase itself.
            if (!isCurrencySufficientForPurchase(type, amount))
            {
                Debug.LogWarning("Not enough " + type + " to spend " + amount);
                return;
            }

            setCurrency(type, getCurrency(type) - amount);
            Singleton<DashboardManager>.Instance.dashboardInfo.save(false);

            // Only SOFT or HARD get this far, because any other type reads a balance of 0 and
            // fails the check above for a positive amount.
            InGameAchievements achievement = (type == CurrencyType.HARD) ? InGameAchievements.SpendDiamond : InGameAchievements.SpendCred;
            Singleton<AllListeners>.Instance.achievementController.ForEach(x => x.handleEconomicalAchievements(achievement, amount));

            // from and to are equal, so the new total is set at once and any running count-up is
            // stopped.
            showOnTopBar(type, getCurrency(type), getCurrency(type), 0);
        }

        public bool isCurrencySufficientForPurchase(CurrencyType type, int amount)
        {
            // Other types always read 0, so they pass only for an amount of 0 or less.
            return getCurrency(type) >= amount;
        }

        int getCurrency(CurrencyType type)
        {
            userStatsData stats = Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserStats;
            if (type == CurrencyType.SOFT)
            {
                return stats.SoftCurrency;
            }
            if (type == CurrencyType.HARD)
            {
                return stats.HardCurrency;
            }
            return 0;
        }

        void setCurrency(CurrencyType type, int value)
        {
            userStatsData stats = Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserStats;
            if (type == CurrencyType.SOFT)
            {
                stats.SoftCurrency = value;
            }
            else if (type == CurrencyType.HARD)
            {
                stats.HardCurrency = value;
            }
        }

        #region Top bar

        void showOnTopBar(CurrencyType type, int from, int to, int frames)
        {
            if (type != CurrencyType.SOFT && type != CurrencyType.HARD)
            {
                return;
            }

            // counter holds a copy of the field's value; the matching field is reassigned
            // separately below.
            IEnumerator counter = (type == CurrencyType.SOFT) ? credCounter : diamondCounter;
            if (counter != null)
            {
                StopCoroutine(counter);
            }

            // No animation is needed here: the text jumps straight to the target once any running
            // count has been stopped.
            if (frames <= 0 || from == to)
            {
                setTopBarText(type, to);
                return;
            }

            counter = countOnTopBar(type, from, to, frames);
            if (type == CurrencyType.SOFT)
            {
                credCounter = counter;
            }
            else
            {
                diamondCounter = counter;
            }
            StartCoroutine(counter);
        }

        IEnumerator countOnTopBar(CurrencyType type, int from, int to, int frames)
        {
            for (int frame = 1; frame <= frames; frame++)
            {
                // The cast to long keeps (to - from) * frame from overflowing int on large totals,
                // and the last frame lands exactly on to. Example: counting from 0 to 7 over 3
                // frames shows 2, 4 and then 7.
                setTopBarText(type, from + (int)((long)(to - from) * frame / frames));
                yield return null;
            }
            setTopBarText(type, to);
        }

        void setTopBarText(CurrencyType type, int value)
        {
            GameUIManager gameUIManager = Singleton<UIManager>.Instance.gameUIManager;
            if (gameUIManager == null)
            {
                return;
            }

            // The format "#,#" turns 0 into an empty string, hence the separate case. With the
            // invariant culture, 1234567 shows as 1,234,567.
            string toDisplay = value == 0 ? "0" : value.ToString("#,#", CultureInfo.InvariantCulture);
            GameUIZone zone = gameUIManager.mZone;
            // A missing zone or top panel leaves the texts unchanged; the stored balance is not
            // affected.
            if (zone == null || zone.topPanel == null)
            {
                return;
            }

            if (type == CurrencyType.SOFT)
            {
                setText(zone.topPanel.totalCreds, toDisplay);
                setText(zone.topBar.cred, toDisplay);
                // The topZone copy may be absent. The other two texts are null-checked inside
                // setText.
                if (zone.topPanel.topZone != null)
                {
                    setText(zone.topPanel.topZone.cred, toDisplay);
                }
            }
            else
            {
                setText(zone.topPanel.totalDiamonds, toDisplay);
                setText(zone.topBar.diamond, toDisplay);
                if (zone.topPanel.topZone != null)
                {
                    setText(zone.topPanel.topZone.Diamond, toDisplay);
                }
            }
        }

        void setText(Text text, string value)
        {
            if (text != null)
            {
                text.text = value;
            }
        }

        #endregion
    }
}
