/*
 * Groups the in-match HUD references into serializable nested classes: player and rival scores and
 * names, practice-mode info, the streak meter and its VFX, the shot power meter, a 3D VFX animator
 * and the timer, plus tuning sliders and cameras. Only a few members have behaviour: resetting the
 * top HUD, clearing the practice panel and hiding the practice streak VFX. The zone's own
 * resetZoneState calls only setTopHud.resetZoneState, so the other groups keep their state across
 * a reset.
 */
using UnityEngine;

using com.quavovel.bball.util;
using com.quavovel.util.manager;
using com.quavovel.bball.manager;
using com.quavovel.util;
using UnityEngine.UI;
using System;

namespace com.quavovel.bball.zone
{
	public class HudZone : BZone 
	{

		[Serializable]
		public class SetTopHud
		{
			public Transform topHud;

			/// <summary>
			/// Makes the top HUD visible again.
			/// </summary>
			public void resetZoneState ()
			{
				topHud.SetActive (true);
			}
		}

		[Serializable]
		public class PlayerInfo
		{
			public TextMesh playerScore;
			public TextMesh playerName_InGame;
			public TextMesh playerName_GameEnd;
			public StreakMeterVFX streakMeterVFX;
			public TextMesh PlayerScore_GameEnd,PlayerScore_GameEndWon;
			public Image Logo_Holder;
		}

		[Serializable]
		public class PracticePlayerInfo
		{
			public Text score;
			public Text playerName;
			public Image logo;
			public Image colorIndicator;
			public Image streakMeter;
			public Transform practiceHUD;
			public StreakMeterVFX streakMeterVFX;

			/// <summary>
			/// Sets score to 0, name to empty, logo sprite to null and streak fill to 0.
			/// colorIndicator, practiceHUD and the streak VFX are left as they are, and any
			/// unassigned reference throws.
			/// </summary>
			public void reset()
			{
				score.text = "0";
				playerName.text = string.Empty;
				logo.sprite = null;
				streakMeter.fillAmount = 0f;
			}

			/// <summary>
			/// Deactivates the filled state and both filling layers of the practice streak VFX;
			/// streakMeterVFX must be assigned.
			/// </summary>
			public void hideStreakVfx(){
				streakMeterVFX.streakMeterFilled.SetActive (false);
				streakMeterVFX.streakMeterFilling_FullOpacity.SetActive (false);
				streakMeterVFX.streakMeterFilling_LessOpacity.SetActive (false);
			}
		}

		[Serializable]
		public class StreakMeterVFX
		{
			public Transform streakMeterFilling_FullOpacity;
			public Transform streakMeterFilling_LessOpacity;
			public Transform streakMeterFilled;
			public Vector3 startPoint;
			public Vector3 endPoint;
			/// <summary>
			/// These initializers are only defaults: a value serialized from the Inspector replaces
			/// 1000 and 0.35.
			/// </summary>
			public float maxEmissionRate = 1000;
			public float maxStreakLength = 0.35f;
		}

		[Serializable]
		public class RivalInfo
		{
			public TextMesh rivalScore;
			public TextMesh rivalName_InGame;
			public TextMesh rivalName_GameEnd;
			public StreakMeterVFX streakMeterVFX;
			public TextMesh RivalScore_GameEnd,RivalScore_GameEndWon;
			public Image Logo_Holder;
		}

		[Serializable]
		public class StreakMeter
		{
			public GameObject mObj;
			public Image playerStreak;
			public Image playerStreak2;
			public Button boostBtn;
		}

		[Serializable]
		public class ShotPowerMeter
		{
			public Sprite powerMeterBlueSprite;
			public Sprite powerMeterOrangeSprite;
			public Image powerMeterImage;
			public Image powerMeterImageBG;
			public RectTransform powerMeterRect;
			public Image currentPowerMeterImage;
			public Image perfectShotMark;
			public RectTransform perfectShotRect;
			public GameObject shotMeter;
			public GameObject rotationTick;
			public Image rotationTickImage;
			public RectTransform rotationTickRect;
		}

		[Serializable]
		public class VFX3D
		{
			public Animator vfxAnimator;
		}

		/// <summary>
		/// A struct, so reading timerInfo into a local gives a copy; assign through the timerInfo
		/// field itself for a change to stick.
		/// </summary>
		[Serializable]
		public struct TimerInfo
		{
			public TextMesh timer;
		}
		public Text CredWinLoose_Status;
		public TimerInfo timerInfo;
		public PlayerInfo playerInfo;
		public PracticePlayerInfo practicePlayerInfo;
		public RivalInfo rivalInfo;
		public GameObject HUDPanel;
		public StreakMeter streakMeter;
		public TextMesh result, youLostText, abandonedText, resultBg;
		public BSlider accuracySlider,speedSlider,swipeForceSlider,swipeAngleSlider,swipeDelaySlider;
		public BText swipeForceText,swipeAngleText,swipeDelayText;
		public Animator HUDAnim;
		public SetTopHud setTopHud;
		public VFX3D vfx3D;
		public ShotPowerMeter powerMeter;
		public Image UserColor,RivalColor,UserColor_InGame,RivalColor_InGame;
		public Camera StreakMeterEffectCam;
		public GameObject gameStartMsg;
		public GameObject[] hud3DCred_Containers;
		public GameObject counter, arrowButton;
		public Camera swipeCamera;
		public SwipeTrailController swipeTrailController;
		public override void resetZoneState ()
		{            		
			setTopHud.resetZoneState ();
		}
				
	}
}
