/*
 * Holds inspector references to the 3PC button controller, the managers for the popups, loading,
 * score HUD, game end and leaderboard, and the promo panel, so other code can reach them through
 * one zone.
 */
using UnityEngine;
using com.quavovel.bball.manager;
using com.quavovel.util;

public class ThreePCZone : BZone {

	//declare scripts here
	public ThreePCButtonController ThreePCBCtrllr;
	public ThreePCInfoPopupManager ThreePCInfoPanel;
	public ThreePCPlayPopupManager ThreePCPlayPanel;
	public ThreePCLoadingManager ThreePCLoadingMgr;
	public ThreePCScoreHudManager ThreePCScoreHud;
	public ThreePCGameEndManager ThreePCGameEndManager;
	public ThreePCLeaderboardManager ThreePcLeaderboardMgr;
	public GameObject ThreePCPromoPanel;
	
	public override void resetZoneState ()
	{
	}
}
