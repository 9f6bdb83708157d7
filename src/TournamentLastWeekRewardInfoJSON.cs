/*
 * Serializable response with status texts and a LastWeekStandings reward array.
 */
using System;
using DataTypes;
using com.quavovel.bball.tournament;

[System.Serializable]
public class TournamentLastWeekRewardInfo
{
    public string status;
    public string statusMsg;
    public LastWeekStandings[] Rewards;
}
