/*
 * Relays a bag-animation-over call from this GameObject to the ShopCardManager singleton instance.
 */
using com.quavovel.bball.vfx;
using com.quavovel.util;
using UnityEngine;

public class OnBagAnimOverDivert: MonoBehaviour {

	public OnBagAnimOverDivert() {}

    public void OnBagAnimOver()
    {
        Singleton<ShopCardManager>.Instance.OnBagAnimOver();
    }
}
