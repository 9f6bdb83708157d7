/*
 * Holds the gameplay zone's references: the environment and HUD zones, the bucket-challenge
 * screens, timer and hit texts, and popup objects. resetZoneState resets only the environment
 * zone.
 */
using UnityEngine;
using UnityEngine.UI;
using com.quavovel.bball.manager;
using com.quavovel.util;
using com.quavovel.bball.util;
using System;
using com.quavovel.util.manager;

namespace com.quavovel.bball.zone
{
	/// <summary>
	/// Serialized group holding the bucket-challenge root, its score text and four screen objects.
	/// </summary>
	[Serializable]
	public class BucketChallenge
	{
		public Transform mobj;
		public Text scoreText;

		public GameObject arenaSelectionScreen;
		public GameObject matchScreen;
		public GameObject gameScreen,bucketChallengeScreen;
	}

	public class GameZone : BZone
	{
		public EnvironmentZone environmentZone;
		public BucketChallenge bucketchallenge;
		public HudZone hudzone;

		public Text timer,playerHits,RivalHits;
		public GameObject Toast,noNetworkPopUp,termsAndCondition,blackBG;

		public override void resetZoneState ()
		{	
			environmentZone.resetZoneState();
		}
	}
}
