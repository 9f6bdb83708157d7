using UnityEngine;

namespace com.quavovel.bball.VFX
{
    [SerializeField]
    public class ChooseEffect
    {        
        public bool effect1;
        public bool effect2;
        public bool effect3;
    }
}
