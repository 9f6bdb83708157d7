/*
 * Drives the backboard bonus visuals and the floating score popups. While enabled it is registered
 * as a score-change listener, and bonus changes restyle the zone's sprites and materials for the
 * active bank-shot bonus, spawn a claim effect when a bonus is earned, and flash a stroke on shots
 * while bank shots are open. The fields backBoardEffect and currentAnimation tie these steps
 * together: the bonus-on step sets them, and later shot and score calls read them. Score and draw
 * popups are prefabs that are instantiated and then destroyed after one second.
 */
using UnityEngine;
using System.Collections;
using com.quavovel.util;
using com.quavovel.bball.ui;
using com.quavovel.bball.listener;
using com.quavovel.bball.manager;
using com.quavovel.bball.util;
using com.quavovel.bball.api;
using com.quavovel.bball.play.manager;

public class BackboardVfxManager : BManager<BackboardVfxManager>, ScoreChangeListener {
	#region Variables
	private BackboardVfxZone _mZone;
	[HideInInspector]
	public Transform scoreVFX;

	private int aniCounter;
	/// <summary>
	/// Set to 0 for P3, 1 for BF and 2 for every other bonus. It picks the claim effect and the
	/// cyan score colour, and clearBackBoard does not reset it.
	/// </summary>
	private int backBoardEffect;
	private BackBoardBonuses existingBackboardbonus = BackBoardBonuses.NONE;
	/// <summary>
	/// Empty means no bonus style is showing, so playShotBackboardEffect does nothing.
	/// </summary>
	private string currentAnimation = string.Empty;

	Transform bonusClaimEffect;

	Transform backshotEntryvfx;
	Transform backshotExitVFX;

	/// <summary>
	/// Keeps the running hide timer so that a new shot can cancel it and restart the 0.6 s window.
	/// </summary>
	Coroutine strokeCoroutine;
	#endregion

	#region Properties
	public BackboardVfxZone mZone
	{
		// Looks the zone up lazily, and keeps calling GetComponent until a component is found.
		get{ 
			if(_mZone == null) {
				_mZone = GetComponent<BackboardVfxZone>();
			}
			return _mZone;
		}
	}
	#endregion

	#region Functions

	public void OnEnable() {
		// Paired with OnDisable, which unregisters and also resets the board, so re-enabling
		// starts from a bare backboard.
		Singleton<AllListeners>.Instance.Add(Singleton<AllListeners>.Instance.scoreChangeListener, this);
	}

	public void OnDisable() {
		Singleton<AllListeners>.Instance.Remove(Singleton<AllListeners>.Instance.scoreChangeListener, this);
		clearBackBoard();
	}

	public void incrementScore(int score, PlayerType pType) {
	}

	public void showVFX(ShotType shotType, int score, bool isBankShot){
		showScoreVFX(score, isBankShot);
	}

	public void boostStarted(ScoreBoardInfo scoreInfo, float totalIntervals, PlayerType pType, bool isBoostOn, BackBoardBonusType bonusType){
	}

	public void shotMissed(PlayerType pType) {
	}

	public void boostEnded(PlayerType pType) {
	}

	public void bonusChange(BonusType bonusType, PlayerType playerType) {
		// BACKBOARD_OFF changes nothing here. An earned bonus plays its effect for any player, but
		// only the user gets the claim text.
		switch (bonusType) {
		case BonusType.BACKBOARD_ON:
			showBackboardBonusOnVFX ();
			break;
		case BonusType.BACKBOARD_OFF:
			break;
		case BonusType.BACKBOARD_EARNED:
			playBackboardBonusEarnedEffect();
			if(playerType == PlayerType.USER) playBackboardClaimText();
			break;
		}
	}

	void showBackboardBonusOnVFX () {
		existingBackboardbonus = Singleton<ScoreManager>.Instance.scoreRuleManager.activeBackBoardBonus.bankShotType;
		
		playNewBackBoardEffects();
	}

	/// <summary>
	/// Clears the shared state first, then skins the zone from the active bonus. Index mapping:
	/// bonusIcons 0 is P3, 1 is BF, 2 is D1, 3 is D2, and 4 is any other type. innerBoardIcons 1 to
	/// 3 and bonusMaterials 0 to 2 are the bonus looks, while innerBoardIcons 0 and bonusMaterials
	/// 3 are the cleared board.
	/// </summary>
	void playNewBackBoardEffects () {
		backBoardEffect = 0;
		aniCounter = 0;
		currentAnimation = string.Empty;
		mZone.backboardBonusEntryText.SetActive (true);
		if(Singleton<ScoreManager>.Instance.scoreRuleManager.activeBackBoardBonus.bankShotType == BackBoardBonuses.P3) {
			backBoardEffect = 0;
			currentAnimation = "PointsEntry";
			aniCounter = 3;
			
			mZone.bonusImg.sprite = mZone.bonusIcons[0];
			mZone.innerBoard.sprite = mZone.innerBoardIcons[1];
			mZone.backboardBonusClaimText.sprite = mZone.backboardClaimTextImages[0];
			mZone.backboardBorder.material = mZone.bonusMaterials[0];
			mZone.backboardStroke.sprite = mZone.strokeImages[0];
		}
		else if (Singleton<ScoreManager>.Instance.scoreRuleManager.activeBackBoardBonus.bankShotType == BackBoardBonuses.BF) {
			backBoardEffect = 1;
			currentAnimation = "BoostEntry";

			mZone.bonusImg.sprite = mZone.bonusIcons[1];
			aniCounter = 3;

			mZone.innerBoard.sprite = mZone.innerBoardIcons[2];
			mZone.backboardBonusClaimText.sprite = mZone.backboardClaimTextImages[1];
			mZone.backboardBorder.material = mZone.bonusMaterials[1];
			mZone.backboardStroke.sprite = mZone.strokeImages[1];
		}
		else {
			backBoardEffect = 2;
			currentAnimation = "DiamondEntry";
			if(Singleton<ScoreManager>.Instance.scoreRuleManager.activeBackBoardBonus.bankShotType == BackBoardBonuses.D1) {
				mZone.bonusImg.sprite = mZone.bonusIcons[2];
			} else if(Singleton<ScoreManager>.Instance.scoreRuleManager.activeBackBoardBonus.bankShotType == BackBoardBonuses.D2) {
				mZone.bonusImg.sprite = mZone.bonusIcons[3];
			} else {
				mZone.bonusImg.sprite = mZone.bonusIcons[4];
			}
			mZone.innerBoard.sprite = mZone.innerBoardIcons[3];
			mZone.backboardBonusClaimText.sprite = mZone.backboardClaimTextImages[2];
			mZone.backboardBorder.material = mZone.bonusMaterials[2];
			mZone.backboardStroke.sprite = mZone.strokeImages[2];
			aniCounter = 3;
		}
		// Every entry branch sets the animator integer "p" to 3. ExitBackshotEffect sets it to 4
		// to play the exit.
		mZone.bBoardSmallRect.SetInteger("p", aniCounter);
	}

	public void playShotBackboardEffect () {
		if(string.IsNullOrEmpty(currentAnimation)) {
			return;
		}
		if(Singleton<ScoreManager>.Instance.scoreRuleManager.isBankShotOpen) {
			mZone.backboardStroke.gameObject.SetActive(true);
			// Cancels the earlier timer so it cannot hide the stroke partway through the new
			// shot's 0.6 s.
			if(strokeCoroutine != null) StopCoroutine(strokeCoroutine);
			strokeCoroutine = StartCoroutine(stopShotBackboardEffect());
		}
	}

	void playBackboardBonusEarnedEffect () {
		// Only one claim effect exists at a time, so the previous one is destroyed before spawning
		// another.
		if(bonusClaimEffect != null) Destroy(bonusClaimEffect.gameObject);

		int index = backBoardEffect;
		// Clamps the index to the last prefab. For example, backBoardEffect 2 with two prefabs
		// uses index 1.
		if (index >= mZone.backBoardClaimVFX.Length) {
			index = mZone.backBoardClaimVFX.Length - 1;
		}
		Transform claimVFX = Instantiate(mZone.backBoardClaimVFX[index].transform) as Transform;
		claimVFX.transform.SetParent(mZone.backboardStroke.transform.parent, false);
		bonusClaimEffect = claimVFX;
		Destroy(bonusClaimEffect.gameObject, 1.0f);
	}

	public void playBackboardClaimText () {
		mZone.backboardBonusClaimText.gameObject.SetActive(true);
	}

	IEnumerator stopShotBackboardEffect () {
		yield return new WaitForSeconds(0.6f);
		mZone.backboardStroke.gameObject.SetActive(false);
	}

	public void destroyBackboardVFX () {
		StartCoroutine(ExitBackshotEffect());
	}

	/// <summary>
	/// Starts the exit animation and fades the border's _TintColor alpha toward 0 over 0.7 s, one
	/// step per frame. clearBackBoard is scheduled at 0.8 s, after the fade, and swaps in the
	/// default material. With a 0.35 s deltaTime the fade steps are t = 0 and t = 0.5 before the
	/// loop exits.
	/// </summary>
	IEnumerator ExitBackshotEffect() {
		int exitAnimCounter = 4;
		mZone.bBoardSmallRect.SetInteger("p", exitAnimCounter);

		Invoke ("clearBackBoard", 0.8f);
		mZone.backboardBonusEntryText.SetActive (false);
		mZone.backboardStroke.gameObject.SetActive(false);

		Material backboardMat = mZone.backboardBorder.material;
		Color originalColor = backboardMat.GetColor ("_TintColor");
		Color endColor = originalColor;
		endColor.a = 0f;

		float totalTime = 0.7f;
		float elapsedTime = 0;
		while (elapsedTime < totalTime) {
			Color currentColor = Color.Lerp(originalColor, endColor, elapsedTime / totalTime);
			backboardMat.SetColor ("_TintColor", currentColor);
			elapsedTime += Time.deltaTime;
			yield return null;
		}
	}

	/// <summary>
	/// Returns the zone to its default look. Emptying currentAnimation turns off the shot-stroke
	/// flashes until a bonus is shown again.
	/// </summary>
	void clearBackBoard() {
		mZone.bonusImg.sprite = null;
		mZone.innerBoard.sprite = mZone.innerBoardIcons[0];
		mZone.backboardStroke.gameObject.SetActive(false);
		mZone.backboardBonusEntryText.SetActive(false);
		mZone.backboardBonusClaimText.gameObject.SetActive(false);
		mZone.backboardBorder.material = mZone.bonusMaterials[3];
		if(bonusClaimEffect != null) Destroy(bonusClaimEffect.gameObject);
		currentAnimation = string.Empty;
	}

	void showScoreVFX(int score, bool isBankShot) {
		scoreVFX = Instantiate(mZone.scoreAnimation[0]) as Transform;
		// The parent is looked up by name on every call.
		scoreVFX.transform.SetParent(GameObject.Find ("BackBoard_ScoreVfx").transform);

		var scoreInfo = Singleton<ScoreManager>.Instance.scoreInfoUser;
		// The flame child shows only when the user's boostPoint has reached the flame threshold
		// for the selected ball and boost is on.
		if(scoreInfo.boostPoint >= Singleton<ScoreManager>.Instance.getTotalPointsToFlame(Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserStats.SelectedBallId, PlayerType.USER) 
			&& Singleton<ScoreManager>.Instance.isBoostOn) {
			scoreVFX.GetComponent<BackBoardZone>().vfx.SetActive(true);
		}

		// Clip choice by score: 1 in THREE_POINTER uses clip 0, 2 to 6 use 0, 7 to 9 use 1, and 10
		// to 14 use 2. For example, a score of 8 uses clip 1. Any other score keeps the prefab's
		// own clip.
		if(score == 1 && BManager<GameManager>.Instance.selectedChallenge == Challenge.THREE_POINTER) {
			scoreVFX.GetComponent<Animation>().clip = mZone.inGameVfxAnimation[0];
		}

		if(score > 1 && score < 7) {
			scoreVFX.GetComponent<Animation>().clip = mZone.inGameVfxAnimation[0];
		} else if (score >= 7 && score < 10) {
			scoreVFX.GetComponent<Animation>().clip = mZone.inGameVfxAnimation[1];
		} else if (score >= 10 && score < 15) {
			scoreVFX.GetComponent<Animation>().clip = mZone.inGameVfxAnimation[2];
		}

		if(scoreVFX != null) {
			scoreVFX.gameObject.layer = LayerMask.NameToLayer ("VFX");
			mZone.vfxCamera.transform.LookAt (Singleton<EnvironmentManager>.Instance.mZone.net);
			
			TextMesh scoreText = scoreVFX.transform.FindChild("Text").GetComponent<TextMesh>();
			// Cyan only for a bank shot while the P3 style (effect 0) is active; otherwise yellow.
			if (isBankShot && backBoardEffect == 0) 
				scoreText.color = new Color (0.235f, 0.9f, 1.0f);
			else
				scoreText.color = new Color (1.0f, 0.866f, 0f);
			scoreText.text = "+" + score.ToString();
			// The child text mesh gets the same "+N" string as its parent text.
			scoreVFX.transform.FindChild("Text").GetChild(0).GetComponent<TextMesh>().text = "+" + score.ToString();
			scoreVFX.GetComponent<Animation>().Play();
			scoreVFX.LookAt(Camera.main.transform.position);
		}

		if(scoreVFX != null) Destroy(scoreVFX.gameObject, 1.0f);
	}

	/// <summary>
	/// Spawns a draw popup under "DrawVfx" from the second score prefab, with drawTexture on its
	/// first material and clip 0, then destroys it after one second.
	/// </summary>
	public void showDrawVfx () {
		Transform drawVFX = null;
		
		drawVFX = Instantiate(mZone.scoreAnimation[1]) as Transform;
		drawVFX.transform.SetParent(GameObject.Find ("DrawVfx").transform);
		
		drawVFX.GetComponent<Animation>().clip = mZone.inGameVfxAnimation[0];
		
		drawVFX.GetComponent<MeshRenderer>().materials[0].mainTexture = mZone.drawTexture;
		
		drawVFX.gameObject.layer = LayerMask.NameToLayer ("VFX");
		if(drawVFX != null) Destroy(drawVFX.gameObject, 1.0f);
	}
	#endregion
}
