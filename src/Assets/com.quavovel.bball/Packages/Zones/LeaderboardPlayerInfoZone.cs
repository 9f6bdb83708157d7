/*
 * Holds the references for one leaderboard player row, the promotion and demotion markers, a flash
 * animation object, an empty indicator and two row background sprites. resetZoneState hides the
 * markers and the row.
 */
using UnityEngine;
using com.quavovel.bball.data;
using com.quavovel.bball.controller;
using com.quavovel.bball.util;
using com.quavovel.util;
using System;
using com.quavovel.bball.data.AWTDataTableManagment;

namespace com.quavovel.bball.tournament
{
	public class LeaderboardPlayerInfoZone : BZone 
	{
		[Serializable]
		public struct CredInfo
		{
			public GameObject credObj;
			public UnityEngine.UI.Text credAmount;
		}

		/// <summary>
		/// Fields of one row; credDetail nests the credit object and its amount text.
		/// </summary>
		[Serializable]
		public struct RowInfo
		{
			public GameObject mObj;
			public UnityEngine.UI.Text rank;
			public UnityEngine.UI.Text level;
			public UnityEngine.UI.Text title;
			public UnityEngine.UI.Text playerName;
			public UnityEngine.UI.Image prize;
			public UnityEngine.UI.Image SchoolLogo;
			public UnityEngine.UI.RawImage profilePic;
			public CredInfo credDetail;
			public GameObject ballObj;
			public UnityEngine.UI.Image bg;
		}

		public GameObject promotionHolder, demotionHolder;
		public GameObject flashAnimObj,emptyIndicator;

		public RowInfo playerInfoRow;
		public Sprite myProfileBG;
		public Sprite userProfileBG;
		public override void resetZoneState ()
		{
			// flashAnimObj and emptyIndicator are not touched by the reset.
			promotionHolder.SetActive(false);
			demotionHolder.SetActive(false);
			playerInfoRow.mObj.SetActive(false);
		}
	}
}
