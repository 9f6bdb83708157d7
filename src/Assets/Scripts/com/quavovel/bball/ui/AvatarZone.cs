/*
 * Drives the avatar-selection panel of the stash screen and its ball-stats readout. setData
 * registers the zone for button clicks and swipes, stores the player textures, finds the selected
 * one by name, and then fills in the avatar buttons and ball stats. next and previous move a
 * wrapping index through the textures, and swipes call them too. Each move tells every stash
 * listener, plays a scroll sound and logs an analytics event. A click on any button outside the
 * avatar controls unregisters the zone, so swipes are ignored until setData runs again.
 * BallInfoInPlayerUI groups the inspector references for the stat texts and bars.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using com.quavovel.util;
using com.quavovel.bball.util;
using com.quavovel.bball.listener;
using com.quavovel.bball.data;
using com.quavovel.bball.info;
using com.quavovel.bball.manager;

namespace com.quavovel.bball.ui
{
	public class AvatarZone : BZone, IButtonClick , ISwipeDetection
	{

		public Button nextBtn;
		public Button previousBtn;
		public GameObject mCheckBox;
		public GameObject fCheckBox;
		public GameObject mButton;
		public GameObject fButton;
		/// <summary>
		/// Index into players; next and previous keep it in 0..totalPlayers-1 by wrapping around.
		/// </summary>
		private int selectedIndex = 0;
		private int totalPlayers = 0;
		public GameObject labelMale;
		public GameObject labelFemale;

		private Texture[] players;

		public BallInfoInPlayerUI ballInfo;

		public void AllListenerRemoved(Button button)
		{

		}

		private void OnDisable()
		{
			resetAvatarSelection();
		}

		public void changeEffectsMaleBtnClicked()
		{
		}

		public void changeEffectsFemaleBtnClicked()
		{
		}

		public void setData(StashInfo.Avatar info)
		{

			// Removes before adding, so repeated setData calls leave one registration in each
			// list.
			Singleton<AllListeners>.Instance.Remove<IButtonClick>(Singleton<AllListeners>.Instance.anyButtonClickListener, this);
			Singleton<SwipeDetection>.Instance.swipeListenerList.Remove(this);
			Singleton<AllListeners>.Instance.Add<IButtonClick>(Singleton<AllListeners>.Instance.anyButtonClickListener, this);
			Singleton<SwipeDetection>.Instance.swipeListenerList.Add(this);

			players = info.players;
			totalPlayers = players.Length;
			// If no texture name matches selectedPlayerID, selectedIndex keeps its old value; if
			// several match, the last one wins.
			for (int itr = 0; itr < totalPlayers; itr++)
			{
				if (info.selectedPlayerID == players[itr].name)
				{
					selectedIndex = itr;
				}
			}
			if (totalPlayers <= 1)
			{
				setBtnVisibility(false);
			}
			else
			{
				setBtnVisibility(true);
			}
			setAvatarModelUI();
			setBallProperties();
		}

		/// <summary>
		/// Each stat gets two bars scaled against the highest values any ball can have: a "max" bar
		/// from the ball's highest value and a current bar from its available value.
		/// </summary>
		private void setBallProperties()
		{
			BallInfo playerBall = Singleton<com.quavovel.bball.api.DashboardManager>.Instance.dashboardInfo.UserProfileData.UserStats.UserBall;

			ballInfo.speedText.text = playerBall.availableSpeed + string.Empty;
			ballInfo.boostText.text = playerBall.availableStreak + string.Empty;
			ballInfo.accuracyText.text = playerBall.availableAccuracy + string.Empty;

			BallProperties ballHighW = Singleton<BallArchitectureManager>.Instance.getBallHighestValues();
			fillProgressBar(playerBall.highestSpeed / ballHighW.speed, ballInfo.maxLimitBarWidth, ballInfo.speedMaxProgress);
			fillProgressBar(playerBall.highestStreak / ballHighW.boost, ballInfo.maxLimitBarWidth, ballInfo.boostMaxProgress);
			fillProgressBar(playerBall.highestAccuracy / ballHighW.accuracy, ballInfo.maxLimitBarWidth, ballInfo.accuracyMaxProgress);

			fillProgressBar(playerBall.availableSpeed / ballHighW.speed, ballInfo.maxLimitBarWidth, ballInfo.speedProgress);
			fillProgressBar(playerBall.availableStreak / ballHighW.boost, ballInfo.maxLimitBarWidth, ballInfo.boostProgress);
			fillProgressBar(playerBall.availableAccuracy / ballHighW.accuracy, ballInfo.maxLimitBarWidth, ballInfo.accuracyProgress);

			if (playerBall.level > 1)
			{
				// Example: available 12, lowest 10, highest 20 gives 200 / 20 = 10, shown as "SHOT
				// SPEED +10%"; zero or less shows nothing.
				int prcntValueSpeed = Convert.ToInt32(((playerBall.availableSpeed - playerBall.lowestSpeed) * 100) / (playerBall.highestSpeed));
				ballInfo.speedSubHeading.text = prcntValueSpeed <= 0 ? string.Empty : "SHOT SPEED +" + prcntValueSpeed + "%";

				int prctValueAccuracy = Convert.ToInt32(((playerBall.availableAccuracy - playerBall.lowestAccuracy) * 100) / (playerBall.highestAccuracy));
				ballInfo.accuracySubHeading.text = prctValueAccuracy <= 0 ? string.Empty : "SHOT ACCURACY +" + prctValueAccuracy + "%";
			}
			else
			{
				ballInfo.speedSubHeading.text = string.Empty;
				ballInfo.accuracySubHeading.text = string.Empty;
			}

			// The streak value is used as a 1-based level, so streak 3 reads entry 2 of the boost
			// duration and boost point tables.
			int prcntValueBoost = (int)playerBall.availableStreak;
			float boostDuration = Singleton<ItemsDataManager>.Instance.ballDataClass.ReturnBallData<float>(ballDataRetType.boostDuration, prcntValueBoost - 1);
			int boostPoints = Singleton<ItemsDataManager>.Instance.ballDataClass.ReturnBallData<int>(ballDataRetType.boostFeelPoint, prcntValueBoost - 1);
			ballInfo.boostSubHeading.text = boostPoints + " POINTS TO BOOST FOR " + boostDuration + " SECS";
		}

		/// <summary>
		/// Width is maxWidth × ratio (capped at 1) plus the sprite texture width, capped at
		/// maxWidth. Example: maxWidth 200, ratio 0.5, texture width 20 gives 120; ratio 0.95 gives
		/// 210, capped to 200. Only a negative ratio falls below the texture width and is set to 0.
		/// Any exception, such as a missing sprite, also gives width 0. The bar is hidden only when
		/// ratio is exactly 0, and its height is kept.
		/// </summary>
		private void fillProgressBar(float ratio, float maxWidth, Image target)
		{
			float calWidth;
			try
			{
				calWidth = (ratio >= 1) ? 1 : ratio;
				calWidth = (maxWidth * calWidth) + target.sprite.texture.width;
				if (calWidth < target.sprite.texture.width)
				{
					calWidth = 0f;
				}
				calWidth = calWidth > maxWidth ? maxWidth : calWidth;
			}
			catch (Exception)
			{
				calWidth = 0f;
			}
			target.SetActive(!(ratio == 0f));
			target.rectTransform.sizeDelta = new Vector2(calWidth, target.rectTransform.rect.height);
		}

		public override void resetZoneState()
		{

		}

		private void setAvatarModelUI()
		{
			// Stored model 0 shows fButton and hides mButton; any other value does the opposite.
			int value = Singleton<com.quavovel.bball.api.DashboardManager>.Instance.dashboardInfo.UserProfileData.UserStats.AvatarModel;
			setBtnVisibility(true);
			if (value == 0)
			{
				fButton.SetActive(true);
				mButton.SetActive(false);
				changeEffectsMaleBtnClicked();
			}
			else
			{
				mButton.SetActive(true);
				fButton.SetActive(false);
				changeEffectsFemaleBtnClicked();
			}
		}

		public void next()
		{
			// Any exception from the sound, the listeners or analytics is swallowed, after
			// selectedIndex has already moved.
			try
			{
				Singleton<GameAudioManager>.Instance.stash3dItemClick(Resources.Load(GameConstants.GearItemScroll) as AudioClip);
				// Wraps forward: with 4 players, index 3 goes to 0.
				selectedIndex = selectedIndex == totalPlayers - 1 ? 0 : ++selectedIndex;
				Singleton<AllListeners>.Instance.stashListeners.ForEach(x => x.selectPlayer(players[selectedIndex], selectedIndex));
				GoogleAnalyticsManager.Instance.LogEvent(TrackingCategory.SelectAvatarFace.ToString(), "Avatar Changed");
			}
			catch (Exception)
			{ }
		}

		public void previous()
		{
			try
			{
				Singleton<GameAudioManager>.Instance.stash3dItemClick(Resources.Load(GameConstants.GearItemScroll) as AudioClip);
				// Wraps backward: index 0 goes to totalPlayers - 1.
				selectedIndex = selectedIndex == 0 ? totalPlayers - 1 : --selectedIndex;
				Singleton<AllListeners>.Instance.stashListeners.ForEach(x => x.selectPlayer(players[selectedIndex], selectedIndex));
				GoogleAnalyticsManager.Instance.LogEvent(TrackingCategory.SelectAvatarFace.ToString(), "Avatar Changed");
			}
			catch (Exception)
			{ }
		}

		private void setBtnVisibility(bool status)
		{
			nextBtn.SetActive(status);
			previousBtn.SetActive(status);
		}

		/// <summary>
		/// Left swipe goes forward and right swipe goes back; other directions are ignored.
		/// </summary>
		public void onSwipe(SwipeDetection.SwipeDirection direction)
		{
			switch (direction)
			{
				case SwipeDetection.SwipeDirection.Left:
					next();
					break;
				case SwipeDetection.SwipeDirection.Right:
					previous();
					break;
			}
		}

		public void AnyButtonClicked(string buttonName)
		{
			// Clicks on the avatar controls themselves keep the zone listening; any other button
			// name means the user left the panel.
			if (buttonName == "NextBtn" || buttonName == "PreviousBtn" || buttonName == "Select Player" || buttonName == "Select Male Avatar" || buttonName == "Select Female Avatar")
			{
				return;
			}
			Singleton<AllListeners>.Instance.Remove<IButtonClick>(Singleton<AllListeners>.Instance.anyButtonClickListener, this);
			Singleton<SwipeDetection>.Instance.swipeListenerList.Remove(this);
		}

		/// <summary>
		/// fButton is always hidden first; the rest runs only when the stored model is FEMALE, so
		/// picking the current model changes nothing else. Switching resets the index to 0, changes
		/// the team avatar, shows the nav buttons, turns on the stash shadow and calls
		/// managePlayerCollider(false).
		/// </summary>
		public void selectMaleAvatar()
		{

			fButton.SetActive(false);
			int avatarValue = Singleton<com.quavovel.bball.api.DashboardManager>.Instance.dashboardInfo.UserProfileData.UserStats.AvatarModel;
			if (avatarValue == (int)AvatarModel.FEMALE)
			{
				this.selectedIndex = 0;
			}
			else
			{
				return;
			}
			play.manager.BManager<ChallengeManager>.Instance.teamManager.changeAvaterModel(AvatarModel.MALE);
			setBtnVisibility(true);
			changeEffectsMaleBtnClicked();
			play.manager.BManager<ChallengeManager>.Instance.teamManager.mZone.userAvatar.GetComponent<PlayerAvatarZone>().stashShadow.SetActive(true);
			Singleton<UIManager>.Instance.gameUIManager.managePlayerCollider(false);
		}

		/// <summary>
		/// Mirror of selectMaleAvatar for the other model, except that it leaves the nav buttons as
		/// they are.
		/// </summary>
		public void selectFemaleAvatar()
		{
			mButton.SetActive(false);
			int avatarValue = Singleton<com.quavovel.bball.api.DashboardManager>.Instance.dashboardInfo.UserProfileData.UserStats.AvatarModel;
			if (avatarValue == (int)AvatarModel.MALE)
			{
				this.selectedIndex = 0;
			}
			else
			{
				return;
			}
			play.manager.BManager<ChallengeManager>.Instance.teamManager.changeAvaterModel(AvatarModel.FEMALE);
			changeEffectsFemaleBtnClicked();
			play.manager.BManager<ChallengeManager>.Instance.teamManager.mZone.userAvatar.GetComponent<PlayerAvatarZone>().stashShadow.SetActive(true);
			Singleton<UIManager>.Instance.gameUIManager.managePlayerCollider(false);
		}

		public void resetAvatarSelection()
		{

		}

	}//class

	/// <summary>
	/// Serializable so Unity shows these nested fields in the inspector of AvatarZone.
	/// maxLimitBarWidth is the cap fillProgressBar applies to every bar.
	/// </summary>
	[Serializable]
	public class BallInfoInPlayerUI
	{
		public float maxLimitBarWidth;
		public float availableLimitBarWidth;

		public Text speedText;
		public Text accuracyText;
		public Text boostText;

		public Image speedProgress;
		public Image accuracyProgress;
		public Image boostProgress;

		public Image speedMaxProgress;
		public Image accuracyMaxProgress;
		public Image boostMaxProgress;

		public Text speedSubHeading;
		public Text accuracySubHeading;
		public Text boostSubHeading;
	}

}//namespace
