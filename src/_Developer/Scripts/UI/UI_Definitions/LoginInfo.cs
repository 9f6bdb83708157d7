/*
 * Holds login or sign-up form values. The two-argument constructor leaves nickName and
 * referralCode null, while the four-argument one sets all four fields.
 */
using com.quavovel.util;
using UnityEngine;


namespace com.quavovel.bball.ui
{
    public class LogInInfo : IInfo
    {
        public string emailId;
        public string password;
        public string nickName;
        public string referralCode;
       

        public LogInInfo(string emailId, string password)
        {
            this.emailId = emailId;
            this.password = password;
           
        }

        public LogInInfo(string emailId, string password,string nickName, string referralCode)
        {
            this.emailId = emailId;
            this.password = password;
            this.nickName = nickName;
            this.referralCode = referralCode;

        }
    }
}
