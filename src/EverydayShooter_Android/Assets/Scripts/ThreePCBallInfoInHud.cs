/*
 * One shot icon in the 3PC HUD. resetBallInfo records whether the shot is golden and shows the
 * matching plain sprite at full opacity with the miss mark hidden. setShotPlayedIcon then either
 * shows the miss mark and dims the icon to half alpha, or swaps in the glow sprite of the same
 * kind. Sprites come from the score HUD zone reached through UIManager.
 */
using UnityEngine;
using com.quavovel.bball.play.manager;
using com.quavovel.bball.ui;
using com.quavovel.bball.api;
using com.quavovel.util;
using com.quavovel.bball.manager;
using UnityEngine.UI;
public class ThreePCBallInfoInHud : BZone {

	public Image ballIcon;
	public Image shotMissedIcon;

	public bool isGoldenBall;

	public void resetBallInfo(bool goldenBall)
	{
		isGoldenBall = goldenBall;
		ThreePCScoreHudManager hudManagerRef = Singleton<UIManager>.Instance.threePCMgr.mZone.ThreePCScoreHud;
		ballIcon.sprite = (!isGoldenBall ? hudManagerRef.mZone.normalBall : hudManagerRef.mZone.goldenBall);
		ballIcon.color = Color.white;
		shotMissedIcon.SetActive(false);
	}

	public void setShotPlayedIcon(bool shotMissed)
	{
		if (shotMissed) {
			shotMissedIcon.SetActive (true);
			ballIcon.color = new Color(1f,1f,1f,0.5f);

		} else {
			ThreePCScoreHudManager hudManagerRef = Singleton<UIManager>.Instance.threePCMgr.mZone.ThreePCScoreHud;
			ballIcon.sprite = (!isGoldenBall ? hudManagerRef.mZone.normalBallGlow : hudManagerRef.mZone.goldenBallGlow);
		}

	}

	public override void resetZoneState ()
	{

	}

}
