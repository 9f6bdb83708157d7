/*
 * Keeps the latest Firebase Cloud Messaging registration token in Token, filled by the
 * TokenReceived handler that Start subscribes; Token stays null until that event fires, and
 * incoming messages are received but ignored.
 */
using UnityEngine;
using Firebase.Messaging;

public class FirebaseManager : com.quavovel.util.Singleton<FirebaseManager> {

	private string _token;
	public string Token {
		get {
			return _token;
		}

		set {
			_token = value;
		}
	}

	// Use this for initialization
	public  void Start () {
		FirebaseMessaging.TokenReceived += Instance.OnTokenReceived;
		FirebaseMessaging.MessageReceived += Instance.OnMessageReceived;
	}

	void OnTokenReceived(object sender, TokenReceivedEventArgs args)
	{
        Debug.LogError("%%%%%%%%% Received a new token token");
        Token = args.Token;
	}

	void OnMessageReceived(object sender, MessageReceivedEventArgs args)
	{
	}

}
