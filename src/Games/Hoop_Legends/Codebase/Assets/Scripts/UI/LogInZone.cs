/*
 * Login screen zone with two serializable panels: one takes an email and password, and the
 * registration panel also takes a nickname and referral code. resetZoneState shows both entry
 * buttons, then resets each panel, which clears its fields, hides the panel and re-enables its
 * submit button. Each panel also has resetCurrentState, which clears the fields and re-enables the
 * button but leaves visibility alone.
 */
using UnityEngine;
using UnityEngine.UI;
using com.quavovel.util;
using com.quavovel.bball.manager;
using com.quavovel.bball.enums;
using com.quavovel.bball.api;
using com.quavovel.bball;
using com.quavovel.bball.regex;

namespace com.quavovel.bball.ui
{
    public class LogInZone : BZone
	{
        public Transform fbButton;
        public Transform quavovelButton;
        public QuavovelLogin quavovelLogIn;
        public Registeration registeration;

        public override void resetZoneState()
        {            
            ExtensionMethods.SetActive(fbButton, true);
            ExtensionMethods.SetActive(quavovelButton, true);

            quavovelLogIn.resetZoneState();
            registeration.resetZoneState();
        }
	}

    [System.Serializable]
    public class QuavovelLogin{
        public Transform panel;
        public InputField emailID, password;
        public Transform registerationButton;
        public Button mButton;

        public void resetZoneState()
        {			
			// This reset shows the registration button, while the registration reset hides its
			// login button. After a full zone reset, only the registration switch is visible.
			ExtensionMethods.SetActive(registerationButton, true);            
            ExtensionMethods.SetActive(panel, false);

            emailID.text = string.Empty;
            password.text = string.Empty;
            mButton.interactable = true;
        }

        /// <summary>
        /// Leaves the panel and registration button visibility unchanged, so an open panel stays
        /// open with empty fields and a usable button.
        /// </summary>
        public void resetCurrentState()
        {
            emailID.text = string.Empty;
            password.text = string.Empty;
            mButton.interactable = true;
        }
    }

    [System.Serializable]
    public class Registeration{
        public Transform panel;
        public InputField emailID, password, nickName, referralCode;
        public Transform logInButton;
        public Button mButton;
        public void resetZoneState()
        {			
			ExtensionMethods.SetActive(logInButton, false);
            ExtensionMethods.SetActive(panel, false);
            
            emailID.text = string.Empty;
            password.text = string.Empty;
            nickName.text = string.Empty;
            referralCode.text = string.Empty;
            mButton.interactable = true;
        }

        public void resetCurrentState()
        {
            emailID.text = string.Empty;
            password.text = string.Empty;
            nickName.text = string.Empty;
            referralCode.text = string.Empty;
            mButton.interactable = true;
        }
    }
}
