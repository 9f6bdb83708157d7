/*
 * Shows one purchasable shop card (bag, special bag, creds, diamonds or pack) and reports clicks
 * back to its owner. The main setData clears the card and fills its image, title, price and claim
 * badge. It names both buttons after the item and its buy or claim state, then adds listeners that
 * pass this CardZone to the caller's action. For cred cards, showGoldStuff first stores the three
 * largest cred values, and the gold objects stay visible only when the title matches one of them.
 * It reads shared state from UIManager, DashboardManager and ShopManager, which must already
 * exist.
 */
using UnityEngine;
using UnityEngine.UI;
using com.quavovel.bball.util;
using com.quavovel.util;
using com.quavovel.bball.manager;
using com.quavovel.bball.data;
using UnityEngine.Events;
using com.quavovel.bball.api;
using System.Globalization;

namespace com.quavovel.bball.Shop
{
    public class CardZone : BZone
    {
        public int cardId;
        public string product_ID;
        public Image offerTagImg;
        public Image priceTagImg;
        public Image baseImg;
        public Text title;
        public Text offerPrice;
        public Text RealMoneyPrice;
        public Text InGameMoneyPrice;
        public Text promoTag;
        public Text courtInfo;
        public Button click;
        public Button bgBtn;
        public GameObject RealGameButton;
        public GameObject InGameMoneyButton;
        public Image currencyIcon;
        public GameObject goldShine;
        public GameObject goldCard;
        public GameObject bagGlow;
        public Text countToClaim;
        #region periodic props
        /// <summary>
        /// Top three cred values from showGoldStuff. They keep their last values (0 at first) until
        /// it runs again on this card.
        /// </summary>
        private float fMax = 0;
        private float secMax = 0;
        private float thirdMax = 0;
        private float[] credValue;
        #endregion
        /// <summary>
        /// Hides the offer and price tags, blanks the title and price texts, and removes every
        /// listener from both buttons, so a reused card keeps no old action.
        /// </summary>
        public override void resetZoneState()
        {
            cardId = 0;
            product_ID = string.Empty;
            offerTagImg.SetActive(false);
            priceTagImg.SetActive(false);
            title.text = string.Empty;
            offerPrice.text = string.Empty;
            RealMoneyPrice.text = string.Empty;
            click.onClick.RemoveAllListeners_Callback(click);
            bgBtn.onClick.RemoveAllListeners_Callback(bgBtn);
        }
        public void editBagStatus()
        {

        }
        public void setData(ShopInfo.Card info, ShopItemType type, UnityEngine.Events.UnityAction<CardZone> action)
        {
            resetZoneState();
            // Bag and special bag cards get this pop-up sound as their click sound; other types
            // keep the button's existing sound.
            AudioClip buttonSpelshAudio = (Resources.Load(GameConstants.POPUP_APPEAR_SOUND)) as AudioClip;
            if (type == ShopItemType.BAGS || type == ShopItemType.SPECIAL_BAGS)
            {
                click.GetComponent<BButton>().splAudioClip = buttonSpelshAudio;
            }
            cardId = info.cardId;
            product_ID = info.productID;
            offerTagImg.sprite = info.tagImg;
            promoTag.text = info.promoTag;
            if (info.tagImg != null)
            {
                offerTagImg.SetActive(true);
            }
            baseImg.sprite = info.baseImg;
            // Bags shrink to 0.37 and every other type grows to 1.27; SetNativeSize then sizes the
            // rect from the sprite without touching this scale.
            if (type == ShopItemType.BAGS || type == ShopItemType.SPECIAL_BAGS)
            {
                baseImg.transform.localScale = new Vector3(0.37f, 0.37f, 0.37f);
            }
            else
            {
                baseImg.transform.localScale = new Vector3(1.27f, 1.27f, 1.27f);
            }
            baseImg.SetNativeSize();
            resetImageAsPerType(baseImg.rectTransform, type);
            // Only BAGS skip the x prefix: a title of 500 on a CREDS card becomes x500, and
            // SPECIAL_BAGS get the prefix too.
            title.text = type == ShopItemType.BAGS ? info.title.ToUpper() : "x" + info.title.ToUpper();
            setCost(info);
            countToClaim.text = getCountToClaim(info);
            string status;
            if (info.countToClaim <= 0)
            {
                status = "BUY ";
            }
            else
            {
                status = "CLAIM ";
            }
            string descriptor;
            descriptor = type.ToString();
            // Example: title 500, type CREDS and countToClaim 0 name both buttons "BUY 500 CREDS".
            click.gameObject.name = status + info.title + " " + descriptor;
            bgBtn.gameObject.name = status + info.title + " " + descriptor;

            if (type == ShopItemType.CREDS)
            {
                showGoldStuff();
            }
            if (type == ShopItemType.BAGS)
            {
                bagGlow.SetActive(true);
                courtInfo.SetActive(true);
                // The court shown is one past ArenaUnlocked, so ArenaUnlocked 2 gives COURT 3.
                courtInfo.text = "COURT " + (DashboardManager.Instance.dashboardInfo.UserProfileData.UserStats.ArenaUnlocked + 1);
            }
            else
            {
                courtInfo.SetActive(false);
                bagGlow.SetActive(false);
            }
            // Because && binds tighter than ||, the test is (CREDS and the title equals the
            // largest value) or the title equals the second or third value. When none holds, both
            // gold objects are hidden; this method never turns them on. Values are formatted with
            // "#,#" in invariant culture, so a largest value of 5000 matches only the title
            // x5,000. For non-CREDS types the second and third checks use whatever values the
            // fields still hold.
            if ((type == ShopItemType.CREDS && ("x" + fMax.ToString("#,#", CultureInfo.InvariantCulture)).Equals(title.text) || (("x" + secMax.ToString("#,#", CultureInfo.InvariantCulture)).Equals(title.text) || ("x" + thirdMax.ToString("#,#", CultureInfo.InvariantCulture)).Equals(title.text))) == false)
            {
                goldShine.SetActive(false);
                goldCard.SetActive(false);
            }
            ShopManager sm = UIManager.Instance.gameUIManager.shopManager;
            sm.showBagCount();
            sm.showPackCount();
            // Both the foreground and background buttons call the same action with this card.
            click.onClick.AddListener(() =>
            {
                action(this);
            });
            bgBtn.onClick.AddListener(() =>
            {
                action(this);
            });
        }
        /// <summary>
        /// Light overload that does not reset the card. It only updates the ids, the bag click
        /// sound and the offer tag, and a null tag image leaves the tag as it was.
        /// </summary>
        public void setData(ShopInfo.Card info, ShopItemType type)
        {
            AudioClip buttonSpelshAudio = (Resources.Load(GameConstants.POPUP_APPEAR_SOUND)) as AudioClip;
            if (type == ShopItemType.BAGS || type == ShopItemType.SPECIAL_BAGS)
            {
                click.GetComponent<BButton>().splAudioClip = buttonSpelshAudio;
            }
            cardId = info.cardId;
            product_ID = info.productID;
            if (info.tagImg != null)
            {
                offerTagImg.SetActive(true);
            }
        }
        /// <summary>
        /// Needs at least three cred items, since indices 0 to 2 seed the three maxima. Each later
        /// pass only raises its seed, and only with a value different from the ones ranked above
        /// it. Example: values 300, 200, 50, 100 give fMax 300 and secMax 200 (only 300 is larger,
        /// and it is excluded). thirdMax starts at 50 and is raised to 100.
        /// </summary>
        public void showGoldStuff()
        {
            int valueArrayLength = UIManager.Instance.getShopData<int>(shopDataRetType.shopCategoryItemCount, ShopItemType.CREDS, 0);
            credValue = new float[valueArrayLength];
            for (int i = 0; i < valueArrayLength; i++)
            {
                ShopCategoryData credCat = UIManager.Instance.getShopData<ShopCategoryData>(shopDataRetType.shopCategoryItemData, ShopItemType.CREDS, i);
                credValue[i] = credCat.Value;
            }
            fMax = credValue[0];
            secMax = credValue[1];
            thirdMax = credValue[2];
            for (int i = 0; i < valueArrayLength; i++)
            {
                if (fMax < credValue[i])
                {
                    fMax = credValue[i];
                }
            }
            for (int i = 0; i < valueArrayLength; i++)
            {
                if (secMax < credValue[i] && fMax != credValue[i])
                {
                    secMax = credValue[i];
                }
            }
            for (int i = 0; i < valueArrayLength; i++)
            {
                if (thirdMax < credValue[i] && (fMax != credValue[i] && secMax != credValue[i]))
                {
                    thirdMax = credValue[i];
                }
            }
        }
        #region PRIVATE FUNCTIONALITY
        /// <summary>
        /// BAGS images sit 25 units lower, while CREDS, DIAMONDS and PACKS are centred. Any other
        /// type keeps the position it already had.
        /// </summary>
        private void resetImageAsPerType(RectTransform rectT, ShopItemType type)
        {
            switch (type)
            {
                case ShopItemType.BAGS:
                    rectT.anchoredPosition = new Vector2(0, -25);
                    break;
                case ShopItemType.CREDS:
                    rectT.anchoredPosition = new Vector2(0, 0);
                    break;
                case ShopItemType.DIAMONDS:
                    rectT.anchoredPosition = new Vector2(0, 0);
                    break;
                case ShopItemType.PACKS:
                    rectT.anchoredPosition = new Vector2(0, 0);
                    break;
            }
        }
        /// <summary>
        /// Shows the badge's parent only for a positive count, but always returns the count text,
        /// so zero still produces "0".
        /// </summary>
        private string getCountToClaim(ShopInfo.Card info)
        {
            if (info.countToClaim > 0)
            {
                countToClaim.transform.parent.SetActive(true);
            }
            else
            {
                countToClaim.transform.parent.SetActive(false);
            }
            return info.countToClaim.ToString();
        }
        /// <summary>
        /// Real-money items show the localized price. HARD and SOFT items show the raw cost with
        /// the diamond or cred icon from the shop zone.
        /// </summary>
        private void setCost(ShopInfo.Card info)
        {
            switch (info.currencyType)
            {
                case CurrencyType.REAL_MONEY:
                    RealGameButton.SetActive(true);
                    InGameMoneyButton.SetActive(false);
                    RealMoneyPrice.text = info.localizeCost;
                    break;
                case CurrencyType.HARD:
                    RealGameButton.SetActive(false);
                    InGameMoneyButton.SetActive(true);
                    InGameMoneyPrice.text = info.cost;
                    currencyIcon.sprite = UIManager.Instance.gameUIManager.shopManager.sZone.diamondIcon;
                    break;
                case CurrencyType.SOFT:
                    RealGameButton.SetActive(false);
                    InGameMoneyButton.SetActive(true);
                    InGameMoneyPrice.text = info.cost;
                    currencyIcon.sprite = UIManager.Instance.gameUIManager.shopManager.sZone.credIcon;
                    break;
            }
            // A positive claim count overrides every price layout: the real-money button is shown
            // with CLAIM in place of a price.
            if (info.countToClaim > 0)
            {
                RealGameButton.SetActive(true);
                InGameMoneyButton.SetActive(false);
                RealMoneyPrice.text = "CLAIM";
            }
        }
        #endregion
    }

}
