/*
 * Holds serializable payloads: PlayerResponseData carries only a challenge ID, and
 * SendDataToFriend wraps a nested Preference whose P1, P2 and Arena strings are copied straight
 * from constructor arguments.
 */
using System;
using UnityEngine;

namespace com.quavovel.bball.api{
[Serializable]
public class PlayerResponseData
{
    public string challengeID;

    public PlayerResponseData( string challengeID)
    {
        this.challengeID = challengeID;
    }
}
	[Serializable]
	public  class SendDataToFriend    {
		public Preference preference;

		public SendDataToFriend ( Preference preference)
		{
			this.preference = preference;
		}

		[Serializable]
		public class Preference
		{
			public string P1;
			public string P2;
			public string Arena;

			public Preference (string P1,string P2,string Arena)
			{
				this.P1 = P1;
				this.P2 = P2;
				this.Arena = Arena;
			}
		}
	}
}
