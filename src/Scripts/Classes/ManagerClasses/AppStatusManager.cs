/*
 * Holds one app-wide AppStatus value that other code reads and sets through CurrentAppStatus. It
 * starts as none, the enum's default, zero member.
 */
using com.quavovel;
using com.quavovel.util;
using UnityEngine;

public class AppStatusManager : Singleton<AppStatusManager> {

	public enum AppStatus
	{
		none,
		GamePlayStart,
		GamePlayFinish,
		Launched,
		InAppOnProcess,
		InAppFinished,
		FBLoginStarted,
		FBLoginReturned
	}

	AppStatusManager.AppStatus _currentStatus;
	
	public AppStatusManager.AppStatus CurrentAppStatus{
		get{return _currentStatus;}
		set{_currentStatus = value;}
	}
}
