/*
 * Handles the login screen buttons: Facebook login, email and password login, and registration.
 * The email and registration handlers check the required fields, show a toast when one is empty,
 * disable their button and pass a request to DashboardManager with an empty callback. The zone
 * holding the input fields and buttons is fetched on first use and cached.
 */
using System.Collections.Generic;
using com.quavovel.util;
using com.quavovel.bball.api;
using UnityEngine.Events;
using UnityEngine;
using com.quavovel.bball.manager;
using com.quavovel.bball.util;
using System;
using UnityEngine.UI;

namespace com.quavovel.bball.ui
{
    /// <summary>
    /// Unity adds a LogInZone automatically when this component is added to an object that lacks
    /// one.
    /// </summary>
    [RequireComponent(typeof(LogInZone))]
    public class LogInManager : BManager
    {
        LogInZone _mZone;
        public const string M_TAG = "LogInScreen";

        public List<ILogIn> lLogInListeners = new List<ILogIn>();

        public LogInZone mZone
        {
            get
            {
                if(_mZone == null)
                {
                    _mZone = GetComponent<LogInZone>();
                }
                return _mZone;
            }
        }

        public override void updateInfo(IInfo mInfo)
        {
            // Returns at once for null or any type other than LogInInfo; a matching info changes
            // nothing here either.
            if (mInfo == null || mInfo.GetType() != typeof(LogInInfo))
            {
                string info = mInfo != null ? mInfo.GetType().ToString() : "Null";
                return;
            }
            
        }

        #region Handlers

        public void onCancel()
        {
        }

        private static UnityAction<string> OnSuccessPostLogin_Listener;
        private static UnityAction<string> OnFailPostLogin_Listener;



        #region M2G0Payload_Event_Handling

        public void onFB()
        {
            // A login request is sent only when Facebook reports no current login, so repeated
            // taps while logged in do nothing.
            if (!FacebookManager.Instance.IsFBLoggedIn())
            {
                FBLoginManager.Instance.sendfacebookLoginRequest(null, false);
            }
        }

        public void onQuavovelLogIn()
        {
            QuavovelLogin mQuavovelLogin = mZone.quavovelLogIn;
            string email_id = mQuavovelLogin.emailID.text;
            string password = mQuavovelLogin.password.text;
            // IsNullOrEmpty accepts whitespace, so an email of " " counts as filled.
            bool invalidEmailID = (String.IsNullOrEmpty(email_id));
            bool invalidPassWord = (String.IsNullOrEmpty(password));

            if (invalidEmailID || invalidPassWord)
            {
                Toast.Instance.ShowText("Please fill all Inputs");
                return;
            }
            // The button is left non-interactable once a request is sent; nothing here turns it
            // back on.
            mZone.quavovelLogIn.mButton.interactable = false;
            LogIn mLogIn = new LogIn(email_id, password);
            // The callback passed here ignores the code it receives.
            DashboardManager.Instance.sendLoginRequest(mLogIn, (string RefCode) => { });
        }


        public void onRegister()
        {
            Registeration mRegisteration = mZone.registeration;
            string email_id = mRegisteration.emailID.text;
            string password = mRegisteration.password.text;
            string nickName = mRegisteration.nickName.text;
            // The referral code is optional: it is not checked and is passed on even when empty.
            string referralCode = mRegisteration.referralCode.text;
            bool invalidEmailID = (String.IsNullOrEmpty(email_id));
            bool invalidPassWord = (String.IsNullOrEmpty(password));
            // Nickname is required alongside email and password.
            bool invalidNickName = (String.IsNullOrEmpty(nickName));

            if (invalidEmailID || invalidPassWord || invalidNickName)
            {
                Toast.Instance.ShowText("Please fill all Inputs");
                return;
            }
            // As with login, the button stays disabled after the registration request goes out.
            mZone.registeration.mButton.interactable = false;
            Registration mRegistration = new Registration(email_id, password, nickName, referralCode);
            DashboardManager.Instance.sendRegistrationRequest(mRegistration, (string RefCode) => { });
        }

        #endregion




        #endregion
    }
}
