/*
 * Analytics payload that pairs a first-time-user screen name with the Action "FTUE".
 */
using System;

public class FTUE_ScreenDetails_Metrics : com.quavovel.bball.api.Auth
{
    public FTUE_ScreenDetails_Metrics(string ScreenName) {
        screenName = ScreenName;
        Action = "FTUE";
    }

    public string screenName;
}
