/*
 * Holds the scene references the special shop card manager reads: the card slots, the timer label,
 * the popup prefab and the background object it shows or hides.
 */
namespace com.quavovel.bball.ui
{
    using UnityEngine;
    using com.quavovel.util;
    using com.quavovel.bball.api;
    using UnityEngine.UI;
    public class SpecialShopCardZone : BZone
    {
        [Header("Special Card")]
        public Transform spclCardPrefab;
        public Transform spclCardPopupPrefab;
        public Transform splCardBGs;
        public Transform spclCardContainer;

        public SpecialCardZone[] specialCards;
        public Text timer;
        public GameObject ballShopPopupPrefab;
        public GameObject ballShopPopupManager;

        public override void resetZoneState()
        {
        }
    }
}
