/*
 * Serializable record of match details in which match count, round and accuracy are stored as
 * strings and parsed to Int32 on read. Text that cannot be parsed reads as 0.
 */
using System;
using UnityEngine;

[Serializable]
public class MoreInfoClass
{
    [SerializeField]
    private Int32 prizePool;
    [SerializeField]
    private Int32 score;
    [SerializeField]
    private String matchCount;
    [SerializeField]
    private String roundNumber;
    [SerializeField]
    private String accuracy;
    [SerializeField]
    private String weekNo_eventID_roundNo;


    public string WeekNo_eventID_roundNo {
        get {
            return weekNo_eventID_roundNo;
        }
        set {
            weekNo_eventID_roundNo = value;
        }
    }

    public Int32 PrizePool {
        get {
            return prizePool;
        }
    }

    public Int32 Score {
        get {
            return score;
        }
    }

    public Int32 MatchCount {
        get {
            Int32 val = 0;

            Int32.TryParse(matchCount, out val);
            return val;
        }
        set {
            String tmp = String.Empty + value;      //for just integer to string conversion
            // Writes only when the text changes, so setting the same value leaves the field as it
            // is.
            if(!tmp.Equals(matchCount)) {
                matchCount = tmp;
            }
        }
    }

    public Int32 RoundNumber {
        get {
            Int32 rnd = 0;
            Int32.TryParse(roundNumber, out rnd);
            // Turns a one-based round into zero-based and clamps at 0: "3" gives 2, while "0", ""
            // or text that cannot be parsed gives 0.
            rnd -= 1;           //zero indexed
            rnd = (rnd >= 0) ? rnd : 0;     //if its negative, then set as 0.
            return rnd;
        }
    }

    public Int32 Accuracy {
        get {
            Int32 accu = 0;
            Int32.TryParse(accuracy, out accu);
            return accu;
        }
    }
}
