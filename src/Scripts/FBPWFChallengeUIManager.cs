/*
 * Drives one challenge toast: it fills in the sender and arena details, forwards the player's
 * accept or decline to FBFriendManager, and animates itself out before being destroyed.
 */
using com.quavovel.bball.util;
using com.quavovel.util;
using UnityEngine;

[RequireComponent(typeof(FBPWFChallengeUIZone))]
public class FBPWFChallengeUIManager : MonoBehaviour
{
	private FBPWFChallengeUIZone _mZone;

	private FBPWFChallengeUIZone mZone
	{
		get
		{
			if (_mZone == null)
			{
				_mZone = GetComponent<FBPWFChallengeUIZone>();
			}
			return _mZone;
		}
	}

	private void OnEnable()
	{
		// Resets the exit flag so the toast starts in its shown state.
		mZone.animator.SetBool(HashId.cardExit, false);
	}

	private void PlayOutAnimOnExit()
	{
		mZone.animator.SetBool(HashId.cardExit, true);
		// The object is destroyed after two seconds, giving the exit animation time to play.
		Object.Destroy(base.gameObject, 2f);
	}

	public void SetData(string userName, string challengeArenaName, string entryFee, string prizeAmount, Texture proPic)
	{
		mZone.userName.text = userName;
		mZone.challengeArenaName.text = challengeArenaName;
		mZone.entryFee.text = entryFee;
		mZone.proPic.texture = proPic;
		mZone.prizeAmount.text = "PRIZE:" + prizeAmount;
		// In NONE mode the player cannot answer. Both buttons are disabled and given the disabled
		// sprite, leaving FBFriendManager's auto-decline to close the toast.
		if (Singleton<FBFriendManager>.Instance.pwfChalDeclineMode == PwfChallengeDeclineMode.NONE)
		{
			mZone.play.enabled = false;
			mZone.notNow.enabled = false;
			mZone.play.GetComponent<UnityEngine.UI.Image>().sprite = mZone.disabledButton;
			mZone.notNow.GetComponent<UnityEngine.UI.Image>().sprite = mZone.disabledButton;
		}
	}

	public void OnChallengeAccepted()
	{
		PlayOutAnimOnExit();
		Singleton<FBFriendManager>.Instance.onChallengeAccepted();
	}

	public void OnChallengeDeclined()
	{
		PlayOutAnimOnExit();
		Singleton<FBFriendManager>.Instance.onChallengeDeclined();
	}

	private void OnApplicationPause(bool pauseStatus)
	{
		// Removed at once on pause without calling FBFriendManager, so no decline is sent from
		// here.
		if (pauseStatus)
		{
			base.gameObject.SetActive(false);
			Object.Destroy(base.gameObject);
		}
	}

	/// <summary>
	/// Closes the toast without calling back into FBFriendManager.
	/// </summary>
	public void OnChallengeCancelled()
	{
		PlayOutAnimOnExit();
	}
}
