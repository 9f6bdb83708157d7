/*
 * Holds the card transforms of one shop row. setCardAsClickable enables or disables both buttons
 * on each card, so every entry in cards must carry a CardZone.
 */
using UnityEngine;
using com.quavovel.util;

namespace com.quavovel.bball.Shop {
    public class ShopSetZone : BZone {
        public Transform[] cards;
        public override void resetZoneState() {
        }
        private void OnDestroy() {
        }
        public void setCardAsClickable(bool status) {
            int cardArrayLength = cards.Length;
            for(int i = 0; i < cardArrayLength; i++) {
                CardZone cardData = cards[i].GetComponent<CardZone>();
                cardData.click.enabled = status;
                cardData.bgBtn.enabled = status;
            }
        }
    }

}
