/*
 * Popup for a ball shop slot. PopulateData forwards the card view, slot info and a two-int
 * callback to the required BallShopPopupZone, which mZone fetches once and caches. OnCancel
 * destroys the popup.
 */
using UnityEngine;
using UnityEngine.UI;
using com.quavovel.bball.manager;

namespace com.quavovel.bball.ui {
    [RequireComponent(typeof(BallShopPopupZone))]
    public class BallShopPopupManager : MonoBehaviour {

        BallShopPopupZone _mZone;
        BallShopPopupZone mZone {
            get {
                if(_mZone == null) {
                    _mZone = GetComponent<BallShopPopupZone>();
                }
                return _mZone;
            }
        }

        public void PopulateData(SpecialCardZone spCard, BallShopInfo info, UnityEngine.Events.UnityAction<int, int> action) {
            mZone.SetData(spCard, info, action);
        }
        public void OnCancel() {
            Destroy(this.gameObject);
        }
    }
}
