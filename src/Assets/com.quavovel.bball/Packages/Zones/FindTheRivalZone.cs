/*
 * Holds the Inspector references for a rival-search screen and adjusts a few of them at runtime.
 * Serializable nested types group the user and rival name, level and picture fields, and a curtain
 * panel with player, ball and prize widgets. resetZoneState returns the screen to its searching
 * state. setAvatarAndCamAttributes passes this zone to the challenge manager's avatar rules.
 * changeBG tints the curtain background according to the current around-the-world mode.
 */
using UnityEngine;
using UnityEngine.UI;
using com.quavovel.util;
using com.quavovel.bball.manager;
using com.quavovel.bball.util;
using com.quavovel.bball.play.manager;

namespace com.quavovel.bball.zone
{
	public class FindTheRivalZone : BZone 
	{
		[System.Serializable]
		public class PlayerData

		{
			public TextMesh Player_Name;
			public Texture Player_Pic;
			public Text Level_No;
		}

		[System.Serializable]
		public class NewCurtain
		{
			public GameObject self;
			public GameObject prizeDescrp;
			public Image bg;
			public Color m2gBgColor;
			public Color normalBgColor;

			/// <summary>
			/// Used for both userInfo and rivalInfo, so a field added here appears on both sides in
			/// the Inspector.
			/// </summary>
			[System.Serializable]
			public struct PlayerInfo
			{
				public GameObject Self;
				public Text Name;
				public Text Univ;
				public Text Level_No;
				public Text Level_Text;
				public Image univLogo;
				public Image univColor;
				public RawImage proPic;
			}
			public PlayerInfo userInfo;

			public PlayerInfo rivalInfo;
			public Text searching;

			/// <summary>
			/// Likewise shared by userBallInfo and rivalBallInfo.
			/// </summary>
			[System.Serializable]
			public struct BallInfo
			{
				public GameObject Self;
				public Text Name;
				public Text Level_No;
				public Text LevelText;
				public Image panelBG;
				public Image rarityLine;
			}
			public BallInfo userBallInfo;

			public BallInfo rivalBallInfo;

			public Text PrizeAmount;
			public Image PrizeIcon;
			public Text ArenaTitle;
			public Text prizePoolText;

			public Animator animator;
		}

		[System.Serializable]
		public class RivalData
		{
			public Transform mObj;
			public TextMesh Rival_Name;
			public TextMesh Searching;
			public TextMesh dots;
			public Text Level_No;
			public Texture Rival_Pic;
		}

		public Transform fRText1;
		public Transform fRText2;
		public PlayerData playerInfo;
		public RivalData rivalInfo;
		public GameObject cancelButton;
		public NewCurtain newCurtain;
		public Gradient_WithTilt gradientBg;

		/// <summary>
		/// Public but marked HideInInspector, so Unity still serializes it but does not show it for
		/// editing in the Inspector.
		/// </summary>
		[HideInInspector]
		public int matchFees;

		[HideInInspector]
		public CurrencyType currencyType;

		public Sprite[] rarityLines;

		public override void resetZoneState ()
		{
			// Shows the cancel button and hides the rival object, so after a reset no matched
			// rival is displayed.
			cancelButton.SetActive(true);
			rivalInfo.mObj.SetActive(false);
		}

		public override void setAvatarAndCamAttributes()
		{
			ChallengeManager.Instance.uiAvatarRuleManager.setAvatarAndCameraAttributes (this);
		}

		public void changeBG()
		{
			// Example: MARCH_TO_GLORY picks m2gBgColor, and every other mode falls through to
			// normalBgColor.
			if (ChallengeManager.Instance.aroundTheWorldRuleManager.mode == AroundTheWorldMode.MARCH_TO_GLORY)
			{
				newCurtain.bg.color = newCurtain.m2gBgColor;
			}
			else
			{
				newCurtain.bg.color = newCurtain.normalBgColor;
			}
		}
	}
}
