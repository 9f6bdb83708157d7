/*
 * Collects every listener kind the game uses into one public list per kind, so any script can
 * register with, unregister from, or iterate a shared list. Add and Remove are generic over the
 * list passed in, so one pair of methods serves every list below. Add skips an object already in
 * the list, and Remove skips one that is not there. The button-click list has its own broadcast
 * method, ButtonClicked_Name. Every other list is read by whatever code raises that event.
 */
using UnityEngine;
using System.Collections.Generic;
using com.quavovel.bball.Shop;
using com.quavovel.bball.tournament;
using com.quavovel.bball.achievement;
using com.quavovel.util;
using com.quavovel.bball.listener;
using com.quavovel.bball.ui;

public class AllListeners : Singleton<AllListeners> {

	/// <summary>
	/// Every list starts empty, so an event raised before anything registers reaches no listener.
	/// </summary>
	public List<IButtonClick> anyButtonClickListener = new List<IButtonClick>();  
	public List<IGameResultStatus> gameResultListeners = new List<IGameResultStatus>();
	public List<IGamePlayTimerController> gamePlayTimerListeners =	new List<IGamePlayTimerController>();
	public List<ScoreChangeListener> scoreChangeListener = new List<ScoreChangeListener>();
	public List<ILevelChangeListener> levelChangeListeners = new List<ILevelChangeListener>();
	
	public List<IInApp> lInAppListners = new List<IInApp>();   
	public List<IInAppBilling> InAppBillingListeners = new List<IInAppBilling>();
	public List<IGameStatus> gameStatusListeners = new List<IGameStatus>();
	public List<IStash> stashListeners = new List<IStash>();
	public List<ShotListener> shotListener = new List<ShotListener>(); 
	public List<IAchievementController> achievementController = new List<IAchievementController>();   	
	public List<IArena> arenaChangeListener = new List<IArena>();
    public List<AudioChangeListener> audioChangeListeners = new List<AudioChangeListener>();
    public List<IProfile> iProfileListener = new List<IProfile>();
    public List<IStashBallPower> ballPowerChangeListener = new List<IStashBallPower>();
    public List<ITournamentListener> tournamentListener = new List<ITournamentListener>();
    public List<IBagAnimationEventListener> bagAnimationEventsListener = new List<IBagAnimationEventListener>();
    public List<IBottomPanelClickListener> bottomPanelClickListener = new List<IBottomPanelClickListener>();
    public List<IShop> shopListner = new List<IShop>();
	public List<ILoader> loadingScreenListener = new List<ILoader>();
	public List<IDownloadListener> univDownloadListener = new List<IDownloadListener>();
    public List<IChangeCourtTextures> courtTexturesListener = new List<IChangeCourtTextures>();
	public List<IGameResultCheat>  cheatResultListener= new List<IGameResultCheat>();
	public List<IShopCard>  shopCardListener= new List<IShopCard>();
	public List<SceneLoadedListener>  sceneLoadListener= new List<SceneLoadedListener>();
	public List<UICanvasModeChangeListener>  uiCanvasModeChangeListener= new List<UICanvasModeChangeListener>();
	public List<IBrandingStatus>  brandingStatusListener= new List<IBrandingStatus>();
	public List<IUpdatePopupListener> updatePopupListener = new List<IUpdatePopupListener> ();
	public List<ICoachMsgEventListener> coachMsgsListener = new List<ICoachMsgEventListener>();

	public List<IHomeMsgEventListener> homeScreenDisplayMsgsListener = new List<IHomeMsgEventListener>();
    public  List<ITutEventListener>  tutEventsListener = new List<ITutEventListener>();

	public List<IDashboard> dashboardListener = new List<IDashboard>();
	public List<IM2GBranding> m2gBrandingListener = new List<IM2GBranding>();

	public List<ITimeEventsListener> timeEventsListener = new List<ITimeEventsListener>();

	public List<IAdStatus> adListeners = new List<IAdStatus> ();

    /// <summary>
    /// Contains uses the element type's default equality and scans the whole list, so registration
    /// costs grow linearly. Adding the same object twice leaves one entry, which means that
    /// listener is called once per broadcast. Null is not rejected and can be stored once.
    /// </summary>
    public void Add<T>(List<T> list, T Obj)
    {
        if (!list.Contains(Obj))
        {
            list.Add(Obj);
        }
    }

	/// <summary>
	/// Removing an object that was never added, or was already removed, changes nothing. Only the
	/// first matching entry is removed, which is the only one Add allows.
	/// </summary>
	public void Remove<T>(List<T> list, T Obj)
	{
		if (list.Contains(Obj))
		{
			list.Remove(Obj);
		}
	}

	public void ButtonClicked_Name(string buttonName)
	{
		// Listeners are called in registration order with the same name. A null entry registered
		// through Add would raise NullReferenceException here and stop the remaining calls.
		anyButtonClickListener.ForEach(x => { x.AnyButtonClicked(buttonName); });	
	}
}
