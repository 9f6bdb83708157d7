using UnityEngine;

public class LocalPushNotification : com.quavovel.util.Singleton<LocalPushNotification>
{

	public void StartEngine()
	{
        //Cancel all delivered notification
        com.quavovel.util.NativeBridge.Instance._cancelAllDeliveredNotification();
        // Check if this is a fresh install. We don't want to call this _cancelAllLocalNotifications for every app launch
        if (!PlayerPrefs.HasKey("FirstLaunchNotification"))
        {
            com.quavovel.util.NativeBridge.Instance._cancelAllLocalNotifications();
            Debug.Log("1st launch, so deleting all previous notifications");
            //Skip this initialization for the following launch of app
            PlayerPrefs.SetString("FirstLaunchNotification", "present");
        }
    }

    /// <summary>
    /// Runs each time the app regains focus, so notifications already delivered are cleared
    /// whenever the user returns.
    /// </summary>
    void OnApplicationFocus(bool FocusStatus)
    {
		if (FocusStatus)
		{
			Debug.Log("All delivered notification should be cancelled");
			//Cancel all delivered notification
			com.quavovel.util.NativeBridge.Instance._cancelAllDeliveredNotification();
		}
    }
    /// <summary>
    /// The identifier is the key that cancelLocalPushNotification later uses to remove this
    /// notification.
    /// </summary>
    public void sendLocalPushNotification(string messageString, int delay, int pushID, string identifier)
    {
        Debug.LogError("PushID after trim:" + identifier);
        com.quavovel.util.NativeBridge.Instance._registerLocalPushNotification(messageString, delay, pushID, identifier);
    }

    /// <summary>
    /// Identifier must match the one given when the notification was registered.
    /// </summary>
    public void cancelLocalPushNotification(string identifier)
    {

        com.quavovel.util.NativeBridge.Instance._cancelLocalNotifications(identifier);
    }
}
