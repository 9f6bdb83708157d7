using UnityEngine;
using com.quavovel.util;
using UnityEngine.UI;
using com.quavovel.bball.manager;
using com.quavovel.fb;
using com.quavovel.bball.model;
using com.quavovel.bball.api;
using com.quavovel.bball.zone;

namespace com.quavovel.bball.ui
{
    public class FBLoginZone : BZone
    {
        public Button FBLoginButton;
        public FBLoginSuccessPopUp loginSuccessPanel;
        public GameObject FbLoginToast;
        public GameObject loginSuccessPopUp;
        public GameObject diamondAdditionEffect; //The firework thing that is attached with the Image object for getting "Diamond" icon
        /// <summary>
        /// Reset does nothing, so the login toast and success popups keep whatever active state
        /// they had.
        /// </summary>
        public override void resetZoneState()
        {
            
        }
    }
}
