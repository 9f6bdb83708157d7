using System;
using UnityEngine;
using UnityEngine.UI;
using com.quavovel.util;

namespace com.quavovel.bball.ui {
    public class ShopCardZone : BZone {
        public Text title;
        public Text description;
        public Text amount;
        public Image currencyImg;
        public BButton click;
        [SerializeField]
        Sprite diamond;
        [SerializeField]
        Sprite cred;
        public override void resetZoneState() {
            title.text = string.Empty;
            description.text = string.Empty;
            amount.text = string.Empty;
            click.onClick.RemoveAllListeners_Callback(click);
        }

        public void setInfo(String title, String description, String amount, bool isDiamond, UnityEngine.Events.UnityAction action) {
            resetZoneState();
            this.title.text = title;
            this.description.text = description;
            this.amount.text = amount;
            currencyImg.sprite = isDiamond ? diamond : cred;
            click.onClick.AddListener(action);
        }
    }
}
