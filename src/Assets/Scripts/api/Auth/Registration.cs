/*
 * Builds account-creation requests on the Auth base. Registration sends email, password, nickname
 * and referral code, and replaces an empty password or code with a single space.
 * FacebookRegistration takes its identity from the stored Facebook profile, which must already be
 * filled in. Creating one also records the Facebook login type in PlayerPrefs and adds the
 * device's standard time-zone name.
 */
using UnityEngine;
using com.quavovel.util;
using com.quavovel.bball.util;
namespace com.quavovel.bball.api
{
    public class Registration : Auth
    {
        public string nickname;
        public Registration(string email, string password, string nickname,string refferalcode)
        {
            emailID = email;
            this.password = password == string.Empty ? " " : password;
            this.nickName = nickname;
            RefferalCode = refferalcode == string.Empty ? " " : refferalcode;
            Action = RequestType.REGISTER.ToString();
            // The public nickname field is filled from the stored profile's NickName. The nickname
            // argument goes only to the inherited nickName member.
            this.nickname = DashboardManager.Instance.dashboardInfo.UserProfileData.UserStats.NickName;
        }
    }

    public class FacebookRegistration : Auth
    {
        public string firstName;
        public string lastName;
        public string fullname;
        public string id;
        public string Registrar;

        /// <summary>
        /// Runs the private constructor first, so the profile fields and login type are set before
        /// Action, Registrar and the time zone.
        /// </summary>
        public FacebookRegistration(RequestType requestType) : this()
        {
            Action = requestType.ToString();
            Registrar = "Facebook";
            System.TimeZone currentTimeZone = System.TimeZone.CurrentTimeZone;
            userTimeZone = currentTimeZone.StandardName;
        }

        FacebookRegistration()
        {
            FBprofileData profileData = DashboardManager.Instance.dashboardInfo.UserProfileData.fbProfileData;
            // emailID carries the Facebook ID here, not an email address.
            emailID = profileData.ID;
            firstName = profileData.firstname;
            lastName = profileData.lastname;
            fullname = profileData.fullname;
            // The login type is written to PlayerPrefs and then read back, so loginType matches
            // what later launches will read.
            PlayerPrefs.SetString("Login_Type", LoginType.FB.ToString());
            loginType = PlayerPrefs.GetString("Login_Type");
            System.TimeZone currentTimeZone = System.TimeZone.CurrentTimeZone;
            userTimeZone = currentTimeZone.StandardName;
        }
    }
    public class ForgotPassword : Auth
    {
        public ForgotPassword()
        {
        }
    }
    public class ResendActivation : Auth
    {

        public ResendActivation()
        {
        }
    }
}
