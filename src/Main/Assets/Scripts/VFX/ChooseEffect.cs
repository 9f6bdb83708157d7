/*
 * A serializable set of three effect flags named like those EffectManager reads in
 * chooseEffctType.
 */
using UnityEngine;

namespace com.quavovel.bball.VFX
{
    [System.Serializable]
    public class ChooseEffect
    {        
        public bool effect1;
        public bool effect2;
        public bool effect3;
    }
}
