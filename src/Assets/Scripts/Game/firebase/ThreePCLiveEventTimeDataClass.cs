/*
 * Serializable container for live event data, exposing an EventTimeData array and a MoreInfoClass
 * read-only; the game end screen reads Score and Accuracy from MoreInfo_.
 */
using UnityEngine;
using com.quavovel.bball.util;
using com.quavovel.bball.data;
using com.quavovel.util;
using System;
using com.quavovel.util.extension;

[Serializable]
public class ThreePCliveEventTimeClass{
    [SerializeField]private EventTimeData[] liveEventTime;
    [SerializeField]private MoreInfoClass moreInfo;

    public EventTimeData[] LiveEventTime{
        get { return liveEventTime; }
    }

    public MoreInfoClass MoreInfo_{
        get { return moreInfo; }
    }
}
