/*
 * Builds a login request on the Auth base: Action is the request type's name, and an empty
 * password is sent as a single space instead.
 */
using UnityEngine;
namespace com.quavovel.bball.api
{
    public class LogIn : Auth
    {
        public LogIn():this(RequestType.LOGIN)
        {
        }
        public LogIn(string email, string password):this(RequestType.LOGIN)
        {
            emailID = email;
            this.password = password == string.Empty ? " " : password;
        }

        public LogIn(RequestType myRequestType)
        {
            Action =myRequestType.ToString();
        }
    }
}
