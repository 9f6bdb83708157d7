/*
 * Acts as a static event hub. Callers raise text messages or profile-picture download signals
 * through the static methods, and the subscribers of the matching static event run; with no
 * subscribers a call does nothing.
 */
using UnityEngine;

public class EventManager : MonoBehaviour {
	public delegate void SendMessage(string messageIdentifier, string message);
	public static event SendMessage sendMessage;

    //message passing
    public static void SendMessageEvent(string msgIdentifier, string msg)
    {
        // The null check skips the call when nobody has subscribed, since invoking a null delegate
        // would throw.
        if (sendMessage != null)
            sendMessage(msgIdentifier, msg);
    }

    /// <summary>
    /// These five events share one parameterless signature, and each has its own raise method below
    /// with the same null check.
    /// </summary>
    public delegate void FBAction();
	public static event FBAction OnDownloadCanceledProfilePic_UsingApp;
	public static event FBAction OnDownloadCanceledProfilePic_Inviteable;
	public static event FBAction OnDownloadCompleted_UsingApp;
	public static event FBAction OnDownloadCompleted_Inviteable;
	public static event FBAction OnFriendElementProfilePicRefresh;

	public static void RefreshProfilePics()
	{
		if (OnFriendElementProfilePicRefresh != null)
			OnFriendElementProfilePicRefresh();
	}

	public static void  CancelDownloadProfilePic_UsingApp()
	{
		if (OnDownloadCanceledProfilePic_UsingApp != null)
			OnDownloadCanceledProfilePic_UsingApp();
	}

	public static void  CancelDownloadProfilePic_Inviteable()
	{
		if (OnDownloadCanceledProfilePic_Inviteable != null)
			OnDownloadCanceledProfilePic_Inviteable();
	}

	public static void DownloadCompletedProfilePic_UsingApp()
	{
		if (OnDownloadCompleted_UsingApp != null)
			OnDownloadCompleted_UsingApp();
	}

	public static void DownloadCompletedProfilePic_Inviteable()
	{
		if (OnDownloadCompleted_Inviteable != null)
			OnDownloadCompleted_Inviteable();
	}
}
