using UnityEngine;
using System;

namespace com.quavovel.bball.data {
/// <summary>
/// A court the player can choose: what it costs, pays and needs.
/// </summary>
[Serializable]
public class ArenaSelection {
	public string title;
	public int LevelsToUnlock;
	public PriceInfo coinCost;
	public PriceInfo winningPrizeInfo;
	public int winsForReward;
	public PriceInfo arenaWinsReward;
	public int xp_Win;
	public int xp_Loose;
	public string suitableBallId;
}
}
