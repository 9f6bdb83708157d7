/*
 * Holds 3PC schedule and state data. RoundTimeData keeps one round's days and times as serialized
 * strings and converts the days to integers on read. ThreePCEventData is the snapshot passed to
 * onEventStateChange, where -1 marks no current event, round or next round.
 */
using UnityEngine;
using System;
using com.quavovel.bball.api;
using com.quavovel.util;
using com.quavovel.bball.util;
using com.quavovel.bball.data;
using com.quavovel.util.extension;
[Serializable]
public class RoundTimeData
{
    [SerializeField] private	string  startDay;
    [SerializeField] private	string  endDay;
    [SerializeField] private	string  startTime;
    [SerializeField] private	string  endTime;
    [SerializeField] private	string  playStart;

    public int StartDay
    {
        get
        {
            int day = -1;
            // Null, empty or non-numeric text gives -1, so "3" gives 3 and "x" gives -1.
            if (!int.TryParse(startDay, out day)) day = -1;
            return day;
        }
    }

    public int EndDay
    {
        get
        {
            int day = -1;
            if (!int.TryParse(endDay, out day)) day = -1;
            return day;
        }
    }

    public string StartTime{
        get{return startTime;}
    }

    public string EndTime{
        get{ return endTime; }
        set { endTime = value; }
    }

	public string PlayStart {
		get{ return playStart; }
		set{ playStart = value; }
	}
}

public class ThreePCEventData
{
    public int nextEvent;
    public int currentEvent =  -1;
    public int currentRound = -1;
    public int nextRound	= -1;
    public PlayWindowState playWindowState = PlayWindowState.CANNOT_START;
}
