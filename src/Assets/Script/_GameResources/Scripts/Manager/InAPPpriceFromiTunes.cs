using UnityEngine;

namespace com.quavovel.util
{
    /// <summary>
    /// The store's prices of the diamond packs, in the order of ItemsData's in-app items.
    /// </summary>
    public class InAPPpriceFromiTunes : Singleton<InAPPpriceFromiTunes>
    {
        public float[] prices;
    }
}
