// Stands in for the phone's native side behind the game's NativeBridge (the Android/iOS plugin): the notification
// permission dialog and the notification settings screen, connectivity callbacks, local notifications and the navigation bar.
// It answers as a phone does: asynchronously, by a message to a named GameObject's method with a string argument (what
// UnitySendMessage does), delivered on the next frame. The phone's state is plain: the user's answer to the permission
// dialog is AllowNotifications (phones that do not ask at run time grant it, so it starts true), the connection is the
// engine's Application.internetReachability (EngineHost.InternetReachability; SetNetworkAvailable changes it, and a change
// is reported to the registered receivers on the next frame), and local notifications are kept in a list.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace NativePlugin
{
	public class LocalNotification
	{
		public string Message;
		public int PushId;
		public string Identifier;
		public DateTime FireTimeUtc;
	}

	public static class NativePhone
	{
		static readonly object s_Lock = new object();
		static readonly List<KeyValuePair<string, string>> s_NetworkReceivers = new List<KeyValuePair<string, string>>();
		static readonly List<LocalNotification> s_Scheduled = new List<LocalNotification>();
		static readonly Queue<string[]> s_Outbox = new Queue<string[]>();
		static MessagePump s_Pump;
		static bool s_ReportedNetwork = true;

		// The user's answer to the notification permission dialog and in the notification settings.
		public static bool AllowNotifications = true;
		public static bool NetworkAvailable => Application.internetReachability != NetworkReachability.NotReachable;
		public static bool NavigationBarHidden { get; private set; }
		public static int PermissionRequests { get; private set; }
		// The text shown with the last "open the notification settings" request.
		public static string LastSettingsMessage { get; private set; }

		public static void HideNavigationBar()
		{
			NavigationBarHidden = true;
		}

		// Shows the permission dialog; the answer ("1" allowed, "0" denied) is sent to gameObjectName.methodName.
		public static void RequestNotificationPermission(string gameObjectName, string methodName)
		{
			PermissionRequests++;
			Send(gameObjectName, methodName, AllowNotifications ? "1" : "0");
		}

		// Opens the app's notification settings with a message; when the user comes back, the status is sent like the dialog's answer.
		public static void OpenNotificationSettings(string message, string gameObjectName, string methodName)
		{
			LastSettingsMessage = message;
			Send(gameObjectName, methodName, AllowNotifications ? "1" : "0");
		}

		// Connectivity callbacks: the current state now ("1" connected, "0" not), then each change.
		public static void RegisterNetworkCallback(string gameObjectName, string methodName)
		{
			lock (s_Lock)
			{
				var receiver = new KeyValuePair<string, string>(gameObjectName, methodName);
				if (!s_NetworkReceivers.Contains(receiver)) s_NetworkReceivers.Add(receiver);
			}
			s_ReportedNetwork = NetworkAvailable;
			Send(gameObjectName, methodName, s_ReportedNetwork ? "1" : "0");
		}

		static void reportNetworkChange()
		{
			bool available = NetworkAvailable;
			if (available == s_ReportedNetwork) return;
			s_ReportedNetwork = available;
			KeyValuePair<string, string>[] receivers;
			lock (s_Lock) receivers = s_NetworkReceivers.ToArray();
			foreach (var r in receivers) Send(r.Key, r.Value, available ? "1" : "0");
		}

		// A local notification shown delaySeconds from now; one with the same identifier replaces the earlier one.
		public static void ScheduleLocalNotification(string message, int delaySeconds, int pushId, string identifier)
		{
			lock (s_Lock)
			{
				s_Scheduled.RemoveAll(n => n.Identifier == identifier);
				s_Scheduled.Add(new LocalNotification { Message = message, PushId = pushId, Identifier = identifier, FireTimeUtc = DateTime.UtcNow.AddSeconds(Math.Max(0, delaySeconds)) });
			}
		}

		// Removes the notifications with this identifier that have not been shown yet.
		public static void CancelLocalNotifications(string identifier)
		{
			DateTime now = DateTime.UtcNow;
			lock (s_Lock) s_Scheduled.RemoveAll(n => n.Identifier == identifier && n.FireTimeUtc > now);
		}

		public static void CancelAllLocalNotifications()
		{
			DateTime now = DateTime.UtcNow;
			lock (s_Lock) s_Scheduled.RemoveAll(n => n.FireTimeUtc > now);
		}

		// Clears the notification shade: the notifications already shown.
		public static void CancelAllDeliveredNotifications()
		{
			DateTime now = DateTime.UtcNow;
			lock (s_Lock) s_Scheduled.RemoveAll(n => n.FireTimeUtc <= now);
		}

		public static LocalNotification[] PendingNotifications
		{
			get { DateTime now = DateTime.UtcNow; lock (s_Lock) return s_Scheduled.Where(n => n.FireTimeUtc > now).ToArray(); }
		}

		public static LocalNotification[] DeliveredNotifications
		{
			get { DateTime now = DateTime.UtcNow; lock (s_Lock) return s_Scheduled.Where(n => n.FireTimeUtc <= now).ToArray(); }
		}

		// Back to a fresh phone (between tests).
		public static void EngineReset()
		{
			lock (s_Lock)
			{
				s_NetworkReceivers.Clear();
				s_Scheduled.Clear();
				s_Outbox.Clear();
			}
			AllowNotifications = true;
			s_ReportedNetwork = true;
			NavigationBarHidden = false;
			PermissionRequests = 0;
			LastSettingsMessage = null;
		}

		static void Send(string gameObjectName, string methodName, string message)
		{
			lock (s_Lock) s_Outbox.Enqueue(new[] { gameObjectName, methodName, message });
			if (s_Pump == null)
			{
				GameObject go = new GameObject("NativePhone");
				UnityEngine.Object.DontDestroyOnLoad(go);
				s_Pump = go.AddComponent<MessagePump>();
			}
		}

		// Delivers the queued messages on the frame after they were sent, as UnitySendMessage does.
		internal static void Deliver()
		{
			string[][] messages;
			lock (s_Lock)
			{
				messages = s_Outbox.ToArray();
				s_Outbox.Clear();
			}
			foreach (var m in messages)
			{
				GameObject target = GameObject.Find(m[0]);
				if (target == null)
				{
					Debug.LogWarning("NativePhone: no GameObject named " + m[0] + " for " + m[1]);
					continue;
				}
				target.SendMessage(m[1], m[2], SendMessageOptions.DontRequireReceiver);
			}
		}

		class MessagePump : MonoBehaviour
		{
			void Update()
			{
				Deliver();
				reportNetworkChange();
			}
		}
	}
}
