/*
 * Manages the Facebook login flow and the one-time login reward popup. A login request first syncs
 * dashboard data, then logs in through FacebookManager, then registers the account and applies any
 * returned dashboard update. The reward popup appears only while the "FBLoginSuccessGift"
 * PlayerPrefs flag is 1. Collecting it clears the flag, flies diamonds to the top panel, credits
 * 10 hard currency on the first hit and counts the displayed amount down.
 */
using UnityEngine;
using System.Collections;
using com.quavovel.util;
using com.quavovel.bball.api;
using com.quavovel.bball.manager;
using UnityEngine.Events;
using System.Globalization;
using com.quavovel.bball.util;
using UnityEngine.UI;
using com.quavovel.bball.VFX;
using System.Collections.Generic;


namespace com.quavovel.bball.ui 
{
	public class FBLoginManager : Singleton<FBLoginManager>
	{
		private FBLoginZone _mZone;

		public FBLoginZone mZone
		{
			get
			{
				if (_mZone == null)
					_mZone = GetComponent<FBLoginZone>();
				return _mZone;
			}
		}

		void Start()
		{
		
		}
		/// <summary>
		/// Promotion is offered only to players who are not logged in and are not flagged as old
		/// Facebook users.
		/// </summary>
		public bool ShowFbPromotion()
		{
			bool promotion = false;	
			if(!Singleton<FacebookManager>.Instance.IsFBLoggedIn() && !Singleton<DashboardManager>.Instance.dashboardInfo.isOldFBuser)
			{
				promotion = true;
			}
			return promotion;
		}
		public void OnLoginBtnClick()
		{
			Singleton<UIManager>.Instance.gameUIManager.credboostManager.OnOKClick();
			if(!Singleton<FacebookManager>.Instance.IsFBLoggedIn()) 
			{
				sendfacebookLoginRequest(null);
			}
		}
		/// <summary>
		/// The chain runs in order: sync data, then Facebook login, then onComplete, then
		/// registration.
		/// </summary>
		public void sendfacebookLoginRequest(UnityAction onComplete, bool sendSyncDataRequest = false)
		{
            Singleton<AppStatusManager>.Instance.CurrentAppStatus = AppStatusManager.AppStatus.FBLoginStarted;
			Singleton<DashboardManager>.Instance.sendSyncDataRequest(delegate
			{
				Singleton<FacebookManager>.Instance.sendFacebookLoginRequest(delegate() {
					if (onComplete != null) 
						onComplete();

					sendFacebookRegistrationRequest();
				});
			}, -1);
		}

		private void sendFacebookRegistrationRequest()
		{
			Singleton<DashboardManager>.Instance.sendFacebookRegistrationRequest(new FacebookRegistration(RequestType.LOGIN), delegate (string result, bool shouldUpdate) {
				if (shouldUpdate)
					Singleton<DashboardManager>.Instance.dashboardInfo.update(result, true);
			}
			);
		}
		public void ShowFbLoginSuccessPopUp(UnityAction onCloseEvent)
		{
			// Without the flag, the popup is skipped and onCloseEvent runs at once.
			if(PlayerPrefs.GetInt("FBLoginSuccessGift",0) == 1)
			{
				Singleton<UIManager>.Instance.deactiveShopAnimation(false);
				if (Singleton<UIManager>.Instance.gameUIManager.credboostManager.mZone.credBoostVfx != null)
					Singleton<UIManager>.Instance.gameUIManager.credboostManager.mZone.credBoostVfx.SetActive(false);
				Singleton<UIManager>.Instance.gameUIManager.EnableTopZone(false);
				mZone.loginSuccessPopUp.SetActive(true);
				string name = PlayerPrefs.GetString("FBUserName");
				name = !string.IsNullOrEmpty(name) ? name : Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserStats.NickName;
				mZone.loginSuccessPanel.Title.text = "WELCOME " + name.ToUpper();
				mZone.loginSuccessPanel.rewardAmount.text = "+10";
				mZone.loginSuccessPanel.CollectButton.onClick.RemoveAllListeners();
				mZone.loginSuccessPanel.CollectButton.onClick.AddListener( () => {
					// Clearing the flag before the effect runs keeps the reward popup from showing
					// again.
					PlayerPrefs.SetInt("FBLoginSuccessGift",0);
					StartCoroutine(onCollectBtnClick(onCloseEvent));
				});
			}
			else
			{
				if (onCloseEvent != null)
					onCloseEvent();
			}
		}

		IEnumerator onCollectBtnClick(UnityAction onCloseEvent)
		{
			mZone.loginSuccessPanel.CollectButton.enabled = false;
			GameObject diamondFly = Instantiate(mZone.diamondAdditionEffect);
			int frame = 10;
			{
				EffectManager effectManager = diamondFly.GetComponentInChildren<EffectManager>();
				// Converts each position to screen space and back so that both effect endpoints
				// share the main camera's world space.
				effectManager.transform.position = Camera.main.ScreenToWorldPoint(Camera.main.WorldToScreenPoint(mZone.loginSuccessPanel.diamondIcon.transform.position));
				effectManager.target.position = Camera.main.ScreenToWorldPoint(Camera.main.WorldToScreenPoint(Singleton<UIManager>.Instance.gameUIManager.mZone.topPanel.DiamondImage.transform.position));
				effectManager.finalScale *= 0.5f;
				effectManager.objCount = Mathf.Min(20, 20);
				effectManager.firstHitCallBack = delegate
				{
					// The currency is granted on the first diamond's arrival rather than at click
					// time.
					Singleton<CurrencyManager>.Instance.addCurrency(CurrencySourceType.PROMOTIONS, CurrencyType.HARD, 10, true, frame);
					StartCoroutine(showSpinningEffect(frame, 10, mZone.loginSuccessPanel.rewardAmount));
				};

				effectManager.playEffect();
				Singleton<GameAudioManager>.Instance.playCredTransferSound(Resources.Load(GameConstants.CRED_TRANSFER_SOUND) as AudioClip);
				// The caller's close event runs right after the effect starts, before the wait
				// below.
				if (onCloseEvent != null)
					onCloseEvent();
				yield return new WaitForSeconds(effectManager.timeToReachTarget);
			}
			DestroyLoginSuccessPopUp();
		}
		/// <summary>
		/// Counts the shown value down over FrameCount frames. With 10 frames from 10, step is 1,
		/// the text shows 10, 9 and so on down to 1, and then "0" is set explicitly.
		/// </summary>
		IEnumerator showSpinningEffect(int FrameCount, int startingValue, Text TextField)
		{
			int totalFrame = FrameCount;
			{
				int step = (startingValue / FrameCount);
				while (FrameCount > 0)
				{					
					TextField.text = (startingValue - (step * (totalFrame - FrameCount))).ToString("#,#",CultureInfo.InvariantCulture);
					FrameCount--;
					yield return new WaitForEndOfFrame();
				}
			}
			TextField.text = "0";
			yield return new WaitForSeconds(0.01f);
		}
		void DestroyLoginSuccessPopUp()
		{
			mZone.loginSuccessPanel.CollectButton.enabled = true;
			if (Singleton<UIManager>.Instance.gameUIManager.credboostManager.mZone.credBoostVfx != null)
				Singleton<UIManager>.Instance.gameUIManager.credboostManager.mZone.credBoostVfx.SetActive(true);
			// Plays the close animation on the popup's second child; the GameObject is deactivated
			// 0.2 seconds later so the animation can show.
			mZone.loginSuccessPopUp.transform.GetChild(1).GetComponent<Animator>().SetTrigger("DisablePopupAnimation");
			Invoke("disableGameObj",0.2f);
			Singleton<UIManager>.Instance.deactiveShopAnimation(true);
			Singleton<UIManager>.Instance.gameUIManager.EnableTopZone(true);
		}
		private void disableGameObj()
		{
			mZone.loginSuccessPopUp.SetActive(false);
		}
	}
}
