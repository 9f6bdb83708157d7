using UnityEngine;
using NativePlugin;
using com.quavovel.bball.manager;
using com.quavovel.bball.play.manager;

namespace com.quavovel.util
{
	/*
	 * The game's calls to the phone's native side. The phone answers by message to a GameObject:
	 * the notification permission to GameManager.SaveNotificationStatus, connectivity to NetworkInspector.onNetworkStatusChanged.
	 */
	public class NativeBridge : Singleton<NativeBridge>
	{
		public void hideNavigationBar()
		{
			NativePhone.HideNavigationBar();
		}

		// Asks the user to allow push notifications.
		public void registerPushNotification()
		{
			NativePhone.RequestNotificationPermission(BManager<GameManager>.Instance.gameObject.name, "SaveNotificationStatus");
		}

		// The user had refused: opens the notification settings with a message.
		public void settingPushNotification(string msg)
		{
			NativePhone.OpenNotificationSettings(msg, BManager<GameManager>.Instance.gameObject.name, "SaveNotificationStatus");
		}

		public void registerNetworkNotification()
		{
			NativePhone.RegisterNetworkCallback(Singleton<NetworkInspector>.Instance.gameObject.name, "onNetworkStatusChanged");
		}

		public void _registerLocalPushNotification(string message, int delay, int pushID, string identifier)
		{
			NativePhone.ScheduleLocalNotification(message, delay, pushID, identifier);
		}

		public void _cancelLocalNotifications(string identifier)
		{
			NativePhone.CancelLocalNotifications(identifier);
		}

		public void _cancelAllLocalNotifications()
		{
			NativePhone.CancelAllLocalNotifications();
		}

		public void _cancelAllDeliveredNotification()
		{
			NativePhone.CancelAllDeliveredNotifications();
		}
	}
}
