/*
 * Bundles a promo popup's title, reward text, reward icon and claim button, and is serializable so
 * Unity can store it inline.
 */
using UnityEngine;
using UnityEngine.UI;

using com.quavovel.games.bball;
using mBball = com.quavovel.games.bball;

namespace com.quavovel.bball.zone {
    [System.Serializable]
    public struct PromoPopUpFields {
        public Text Title;
        public Text promoReward;
        public Image rewardType;
        public Button claimOfferBtn;
    }
}
