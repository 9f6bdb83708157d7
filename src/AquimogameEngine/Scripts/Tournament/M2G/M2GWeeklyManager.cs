/*
 * Lists the weekly M2G reward kinds, with None last at value 6.
 */
using UnityEngine;

namespace com.quavovel.bball.zone
{
    public enum M2GRewards
    {
        Cred,Diamonds,SilverBag,GoldBag,PlatinumBag,MVPBag,None
    }
}
