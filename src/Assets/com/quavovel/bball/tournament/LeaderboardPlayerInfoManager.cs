/*
 * Drives one leaderboard row and the profile view opened from it. setData runs as a coroutine and
 * fills the rank, name, level, currency, prize and school logo from a TournamentInfo, keeping that
 * info in myTournamentInfo. It then cancels any picture download this row still has running and
 * chooses a picture through setProfilePic. The picture state is written back into the info
 * (pro_pic and pic_URL_Cache), so a later setData with an unchanged URL reuses the texture instead
 * of downloading it again. showClickedUserProfile fills the tournament part of the profile panel
 * from the stored info at once and fills the rest when DashboardManager returns the player's
 * details.
 */
using UnityEngine;
using System.Collections;
using com.quavovel.util;
using UnityEngine.UI;
using com.quavovel.bball.api;
using com.quavovel.bball.manager;
using com.quavovel.bball.util;
using System.Collections.Generic;
using com.quavovel.bball.ui;
using com.quavovel.engine;
using com.quavovel.bball.play.manager;
using com.quavovel.bball.social;
using System;
using System.Globalization;

namespace com.quavovel.bball.tournament {
	public class LeaderboardPlayerInfoManager : BMonoBehaviour {
		
		IEnumerator downloadProfilePic = null;
		TournamentInfo myTournamentInfo= null;
		LeaderboardPlayerInfoZone _Mzone;
		
		public LeaderboardPlayerInfoZone mZone{
			get{
				// Uses Unity's implicit bool test, so a destroyed component is looked up again.
				if(!_Mzone){
					_Mzone = this.GetComponent<LeaderboardPlayerInfoZone>();
				}
				return _Mzone;
			}
		}

		public IEnumerator setData(int index, TournamentInfo tournamentInfo, int userRank, Sprite reward , bool showSchoolLogo,int tournamentIndex=0){
			
			mZone.playerInfoRow.mObj.SetActive (true);
			mZone.flashAnimObj.SetActive (false);
			
			myTournamentInfo = tournamentInfo;//Backup To refresh profile Pic;
			string userID_Dashboard = Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserStats.userID;

			// An entry named YOU that is not at userRank gets a generated name. For example, rank
			// 5 with 10 currency shows "ROOKIE_525", because the rank and the sum 10*2+5 are
			// appended as text.
			if (tournamentInfo.nickName.ToUpper() != "YOU" || tournamentInfo.rank == userRank) {
				mZone.playerInfoRow.playerName.text = tournamentInfo.nickName.ToUpper ();
			} else {
				mZone.playerInfoRow.playerName.text = "ROOKIE_" + tournamentInfo.rank + (tournamentInfo.tournamentCurrency * 2 + tournamentInfo.rank);
			}
			// The displayed name is written back because setProfilePic and the profile panel read
			// nickName, and the ROOKIE_ prefix blocks a picture download.
			myTournamentInfo.nickName = mZone.playerInfoRow.playerName.text;
			
			//Setting Level, Rank, CRED
			int level = Singleton<LevelManager>.Instance.getLevel(tournamentInfo.xp);
			mZone.playerInfoRow.rank.text = tournamentInfo.rank.ToString();
			mZone.playerInfoRow.level.text = level+"";
			// Zero and negative amounts show "0" because "#,#" formats zero as an empty string;
			// 12345 becomes "12,345".
			mZone.playerInfoRow.credDetail.credAmount.text = tournamentInfo.tournamentCurrency <= 0 ? "0" : tournamentInfo.tournamentCurrency.ToString("#,#", System.Globalization.CultureInfo.InvariantCulture);
			
			mZone.playerInfoRow.title.SetActive(false);
			
			mZone.playerInfoRow.prize.sprite=reward;
			mZone.playerInfoRow.prize.SetActive(reward!=null);
			
			//Not in tournament0 Remove Prize
			if(tournamentIndex != 0){
				mZone.playerInfoRow.prize.SetActive(false);
			}
			
			//Setting School logo
			AssetBundle logoBundle = Singleton<AssetBundleManager>.Instance.getAssetBundle(Singleton<DashboardManager>.Instance.dashboardInfo.AssetBundleData.UniversityLogos);
			mZone.playerInfoRow.SchoolLogo.sprite = Singleton<AssetBundleManager>.Instance.loadAsset<Sprite>(tournamentInfo.schoolID, logoBundle);
			// The logo is shown only when the school ID is not blank and the caller allows logos.
			mZone.playerInfoRow.SchoolLogo.gameObject.SetActive((!string.IsNullOrEmpty(tournamentInfo.schoolID.Trim()) && showSchoolLogo));


			// Stopping the earlier download keeps a picture requested for previous data from
			// landing on this row after it shows new data.
			if (downloadProfilePic != null) {
				StopCoroutine(downloadProfilePic);
				yield return new WaitForEndOfFrame();
			}
			
			setProfilePic ();
			
			yield return new WaitForEndOfFrame();
		}
		
		public void showPromotionZone(){
			mZone.promotionHolder.SetActive(true);
		}
		
		public void showDemotionZone(){
			mZone.demotionHolder.SetActive(true);
		}
		
		private void setProfilePic(){
			
			//To Set user Prop Pic
			if(myTournamentInfo.userID == Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserStats.userID){
				//For User
				mZone.playerInfoRow.profilePic.texture = Singleton<UIManager>.Instance.gameUIManager.mZone.topPanel.ProPic.texture;
				mZone.playerInfoRow.bg.sprite = mZone.userProfileBG;
			}else {
				
				//Others
				if ((!string.IsNullOrEmpty(myTournamentInfo.pic_URL)) && (myTournamentInfo.pic_URL.Length>2) && !myTournamentInfo.nickName.Contains("ROOKIE_"))  {
					//Check If player have profile pic or not
					
					if(myTournamentInfo.pic_URL != myTournamentInfo.pic_URL_Cache){
						// Downloads only when the URL differs from the one last downloaded;
						// otherwise the texture saved in pro_pic is reused.
						downloadProfilePic = DownloadProPic();	
						StartCoroutine(downloadProfilePic);	
					}else{
						mZone.playerInfoRow.profilePic.texture = myTournamentInfo.pro_pic;
					}
					
				}else {
					// Empty or very short URLs and generated ROOKIE_ players get the tournament's
					// default picture.
					mZone.playerInfoRow.profilePic.texture =Singleton<UIManager>.Instance.tournamentManager.tZone.defaultProPic;
				}
				
				mZone.playerInfoRow.bg.sprite = mZone.myProfileBG;
			}
			// If a download was just started, this stores the texture still on the row;
			// DownloadProPic replaces it when the request ends.
			myTournamentInfo.pro_pic = mZone.playerInfoRow.profilePic.texture;
		}
		
		private IEnumerator DownloadProPic(){

			WWW www_Pic=null;
			
			// A value without "http" is treated as a Facebook user ID and turned into a Graph API
			// request for a small picture.
			if (myTournamentInfo.pic_URL.Contains ("http")) {
				www_Pic = new WWW (myTournamentInfo.pic_URL);
			} else {
				www_Pic = new WWW ("http://graph.facebook.com/" + myTournamentInfo.pic_URL + "/picture?type=small");
			}
			
			yield return www_Pic;
			
			// A failed request shows and stores the default picture but leaves pic_URL_Cache
			// unchanged, so the next setProfilePic tries the download again.
			if (www_Pic.error != null) {
				mZone.playerInfoRow.profilePic.texture = Singleton<UIManager>.Instance.tournamentManager.tZone.defaultProPic;
				myTournamentInfo.pro_pic = Singleton<UIManager>.Instance.tournamentManager.tZone.defaultProPic;
			} else {
				
				mZone.playerInfoRow.profilePic.texture = www_Pic.texture;
				// Recording the URL lets setProfilePic skip later downloads for the same address.
				myTournamentInfo.pic_URL_Cache = myTournamentInfo.pic_URL;
				myTournamentInfo.pro_pic = www_Pic.texture;
			} 
		}
		
		public void showClickedUserProfile() {
			ProfileManager profileManager = Singleton<UIManager>.Instance.gameUIManager.profileManager;
			profileManager.showProfileScreen (true, true);
			fillProfilePanel (profileManager);
			profileManager.resetTournamentValueForOtherPlayer ();

			// March-to-glory mode requests the player details through its own DashboardManager
			// call; both paths end in onReceivingUserInfo.
			if (BManager<ChallengeManager>.Instance.aroundTheWorldRuleManager.mode != AroundTheWorldMode.MARCH_TO_GLORY) {
				Singleton<DashboardManager>.Instance.GetTournamentUserInfo(myTournamentInfo.userID, delegate(string result) {
						onReceivingUserInfo(result, profileManager);
				});
			}else{
				Singleton<DashboardManager>.Instance.GetTournamentUserInfo_M2G(myTournamentInfo.userID, delegate(string result) {
					onReceivingUserInfo(result, profileManager);
				});
			}

			Singleton<UIManager>.Instance.tournamentManager.SetDisableToShowUserProfile ();
	
		}

		private void onReceivingUserInfo(string result, ProfileManager profileManager) {

			// A result of "Error_In_Download", or any status other than "1", leaves the panel as
			// fillProfilePanel set it.
			if (result != "Error_In_Download") {
					
				TournamentUserInfo gi = new TournamentUserInfo ();
				JsonUtility.FromJsonOverwrite (result, gi);
				string statusCode = gi.status;
				
				if (statusCode.CompareTo ("1") == 0) {
					
					//Success
					ProfileData profileData = new ProfileData ();
					// Created before parsing because FromJsonOverwrite sets only the fields
					// present in the JSON, so UserGameData stays non-null when the reply lacks it.
					profileData.UserGameData = new ProfileData.userGamedata ();
					JsonUtility.FromJsonOverwrite (result, profileData);
					
					userStatsData userStats = new userStatsData ();
					// The currency comes from the leaderboard entry, not from the server reply.
					userStats.SoftCurrency = myTournamentInfo.tournamentCurrency;
					userStats.selectedUniversityId = profileData.UserGameData.selectedUniversityId;

					// For the current player, the locally held ball ID and level replace the ones
					// from the server.
					if (myTournamentInfo.userID == Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserStats.userID) {
						//Current Player
						profileData.UserGameData.selectedBallId = Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserStats.SelectedBallId;
						profileData.UserGameData.selectedBallLvl = Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserStats.UserBall.level.ToString ();
					}
					
					// Only the heading and sprite are copied from the stash data into a fresh
					// BallInfo; the level is set from the parsed text.
					BallInfo ballInfo = Singleton<EnvironmentManager>.Instance.mZone.stashItemManager.getBallData (profileData.UserGameData.selectedBallId);
					userStats.UserBall = new BallInfo ();
					userStats.UserBall.heading = ballInfo.heading;
					userStats.UserBall.ballSprite = ballInfo.ballSprite;
					
					int ballLevel = 1;
					int.TryParse (profileData.UserGameData.selectedBallLvl, out ballLevel);
					userStats.UserBall.level = ballLevel;
					profileManager.ShowUserData (profileData.UserGameData, userStats);
					
				}
				
			}
		}
		
		private void fillProfilePanel(ProfileManager profileManager){
			ProfileZone mZone = profileManager.mZone;
			ProfileZone.TournamentProfile panelRef = profileManager.mZone.tournamentProfile;

			panelRef.mobj.SetActive (true);

			// The level, title index and XP text all derive from the entry's xp through
			// LevelManager, so they match the level shown in the row.
			int _level = Singleton<LevelManager>.Instance.getLevel (myTournamentInfo.xp);
			panelRef.Level.text = _level.ToString ();
			
			panelRef.Tittle.text = Singleton<UIManager>.Instance.getProgressionData<Title> (progressionDataRetType.titleDataInfoContainer, Singleton<LevelManager>.Instance.getTitle (_level)).name;
			panelRef.XP_Value.text = Singleton<LevelManager>.Instance.getXPString (_level, myTournamentInfo.xp);
			panelRef.playerName.text = myTournamentInfo.nickName;

			// Uses the default picture when no texture has been stored for this entry yet.
			if (myTournamentInfo.pro_pic == null) {
				panelRef.profilePic.texture = Singleton<UIManager>.Instance.tournamentManager.tZone.defaultProPic;
			} else {
				panelRef.profilePic.texture = myTournamentInfo.pro_pic;
			}

			panelRef.xpProgressBar.fillAmount = Singleton<LevelManager>.Instance.getXPRatio (_level, myTournamentInfo.xp);
		}

		public void ResetBackgroundImages(bool show = false){
			// Hides the promotion and demotion markers as well as the row itself.
			mZone.promotionHolder.SetActive(false);
			mZone.demotionHolder.SetActive(false);
			mZone.playerInfoRow.mObj.SetActive (false);
		}
	}
}
