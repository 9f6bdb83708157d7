/*
 * Builds the payload for a user-arena data sync: the constructor copies one court's integer stats
 * into string fields, while Action and SyncType keep their fixed defaults.
 */
using UnityEngine;
using System;

using com.quavovel.bball.manager;

/* SYNC_DATA */
[Serializable]
public class ArenaStatsInfo : com.quavovel.bball.api.Auth {
	public string arenaID="0",bestScore="0",totalLosses="0",totalWins="0",Action="SYNC_DATA", SyncType="UserArena";
	public string cumulativeWins="0";
	
	public ArenaStatsInfo(userCourtData.CourtData courtData){
		arenaID = string.Empty+courtData.ArenaID;
		bestScore =  string.Empty+courtData.BestScore;
		totalLosses = string.Empty+courtData.TotalLosses;
		totalWins = string.Empty+courtData.TotalWins;
		cumulativeWins = string.Empty+courtData.CumulavtiveWins;
	}
}
