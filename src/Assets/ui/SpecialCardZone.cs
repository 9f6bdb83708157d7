/*
 * Fills one special ball card from a BallShopInfo and opens a BallShopPopupManager for it on tap.
 * setData stores the info, popup prefab and purchase callback that showPopup uses later, so a tap
 * before setData does nothing. The last opened popup is kept in openPopup: setData can refresh it,
 * and an empty slot or a zone reset cancels it.
 */
namespace com.quavovel.bball.ui
{
    using UnityEngine;
    using UnityEngine.UI;
    using UnityEngine.Events;
    using com.quavovel.util;
    using com.quavovel.bball.util;
    using com.quavovel.bball.manager;

    // One special ball card of the ball shop; a tap opens the buy popup for it.
    public class SpecialCardZone : BZone
    {
        public Image bg;
        public Image ball;
        public Image progress;
        public Text cardName;
        public Text level;
        public Text progressResult;
        public Text singleCost;
        public Transform arrow;
        public Button cardButton;

        public Sprite commonBg;
        public Sprite rareBg;
        public Sprite epicBg;

        [HideInInspector]
        public int cardLeft;
        [HideInInspector]
        public int completeCost;

        BallShopInfo shopInfo;
        GameObject popupPrefab;
        UnityAction<int, int> onCardsBought;
        BallShopPopupManager openPopup;

        void Start()
        {
            // The listener is added once, when the component starts; setData only swaps the data
            // that showPopup reads.
            cardButton.onClick.AddListener(showPopup);
        }

        // info null: the slot has nothing to sell. shouldPopupDirty: an open buy popup shows the new values.
        public void setData(BallShopInfo info, GameObject ballShopPopupPrefab, bool shouldPopupDirty, UnityAction<int, int> action)
        {
            shopInfo = info;
            popupPrefab = ballShopPopupPrefab;
            onCardsBought = action;

            // The fields are already overwritten with null, so after hiding the card a later
            // showPopup call returns early.
            if (info == null)
            {
                gameObject.SetActive(false);
                if (openPopup != null)
                {
                    openPopup.OnCancel();
                }
                return;
            }
            gameObject.SetActive(true);

            BallInfo ballInfo = info.ballInfo;
            cardName.text = ballInfo.heading.ToUpper();
            level.text = ballInfo.level.ToString();
            ball.sprite = ballInfo.ballSprite;
            // Any card type other than these three keeps whatever background sprite was set
            // before.
            switch (info.cardType)
            {
                case CardType.COMMON: bg.sprite = commonBg; break;
                case CardType.RARE: bg.sprite = rareBg; break;
                case CardType.EPIC: bg.sprite = epicBg; break;
            }

            // A negative cap counts as 0. Example: availableCap 7 with totalCap 5 shows "7/5", the
            // fill is capped at 1 and the arrow appears; totalCap 0 shows no text, an empty fill
            // and no arrow, and no division takes place.
            int available = Mathf.Max(0, ballInfo.availableCap);
            progressResult.text = ballInfo.totalCap != 0 ? available + "/" + ballInfo.totalCap : string.Empty;
            progress.fillAmount = ballInfo.totalCap != 0 ? Mathf.Min(1f, (float)available / ballInfo.totalCap) : 0f;
            arrow.SetActive(ballInfo.totalCap != 0 && available >= ballInfo.totalCap);

            singleCost.text = info.singleCost.ToString();
            cardLeft = info.cardLeft;
            completeCost = info.completeCost;

            // Without shouldPopupDirty an open popup keeps the values it was filled with.
            if (shouldPopupDirty && openPopup != null)
            {
                openPopup.PopulateData(this, shopInfo, onCardsBought);
            }
        }

        public void showPopup()
        {
            if (shopInfo == null || popupPrefab == null)
            {
                return;
            }
            // Each tap makes a new popup under the UI canvas; passing false keeps the prefab's
            // local layout. Only the newest popup is remembered in openPopup.
            GameObject popup = Instantiate(popupPrefab);
            popup.transform.SetParent(Singleton<UIManager>.Instance.mZone.UICanvas.transform, false);
            openPopup = popup.GetOrAddComponent<BallShopPopupManager>();
            openPopup.PopulateData(this, shopInfo, onCardsBought);
        }

        public override void resetZoneState()
        {
            if (openPopup != null)
            {
                openPopup.OnCancel();
            }
        }
    }
}
