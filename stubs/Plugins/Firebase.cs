// Stands in for Firebase Cloud Messaging for Unity (Firebase.Messaging): a plain push stand-in with no network.
// The device's registration token is made once per run and handed to each TokenReceived handler when it is added
// (FCM hands the current token to late subscribers too). No push messages arrive here.
using System;
using System.Collections.Generic;

namespace Firebase.Messaging
{
	public class FirebaseMessage
	{
		public IDictionary<string, string> Data { get; set; }
	}

	public class TokenReceivedEventArgs : EventArgs
	{
		public string Token { get; private set; }
		public TokenReceivedEventArgs(string token) { Token = token; }
	}

	public class MessageReceivedEventArgs : EventArgs
	{
		public FirebaseMessage Message { get; private set; }
		public MessageReceivedEventArgs(FirebaseMessage msg) { Message = msg; }
	}

	public static class FirebaseMessaging
	{
		static readonly string token = Guid.NewGuid().ToString("N");

		public static event EventHandler<TokenReceivedEventArgs> TokenReceived
		{
			add { if (value != null) value(null, new TokenReceivedEventArgs(token)); }
			remove { }
		}

		public static event EventHandler<MessageReceivedEventArgs> MessageReceived;
	}
}
