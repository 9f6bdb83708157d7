/*
 * Keeps the current rival's details in one shared singleton instance, as public fields that
 * callers write and read directly.
 */
using UnityEngine;

using com.quavovel.bball.manager;
using com.quavovel.bball.data;
using com.quavovel.util;

namespace com.quavovel.bball.api {
public class RivalData : Singleton<RivalData> {
    public string UN=string.Empty,CH,AR,isM2GMatch="N",boostTapCount="0";
    public int PL, PID;
    public string CID,SC,UID,DN,NN;
    public int ER, BL; //BL=BallLevel
    public string sbID,J_Id,P_Id,S_Id; //SC=ShortCode, sb == short for "shoe base id"
    public string SKIN;
    public int AVATAR;
	public string proPic_URL;
	public int mFee;
	
	/// <summary>
	/// Clears only UN, NN, UID, proPic_URL and BL; every other field keeps the previous rival's
	/// value until it is overwritten.
	/// </summary>
	public void Reset()
	{
		UN = string.Empty;
		NN = string.Empty;
	    UID = string.Empty;
	    proPic_URL = string.Empty;
	    BL = 0;
	}
	// Use this for initialization
	void Start () {
        
	}
}
}
