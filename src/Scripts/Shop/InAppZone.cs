using UnityEngine;
using com.quavovel.util;

namespace com.quavovel.bball.Shop
{
    // References of the in-app purchase flow: the shop object, the currency fly effects and the result popup.
    public class InAppZone : BZone
    {
        public GameObject mObj;
        public GameObject credAdditionEffect;
        public GameObject diamondAdditionEffect;
        public GameObject genericPopupWithButton;
        public Sprite ShopNormal;

        public override void resetZoneState()
        {
        }
    }
}
