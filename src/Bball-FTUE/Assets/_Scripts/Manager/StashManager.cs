/*
 * Routes the stash screen's tab buttons and item requests to the UI, the environment and the
 * registered stash listeners. Each tab callback first disables its own button through
 * setBottomStash. It then resets or configures the ball-canvas zone held by UIManager's
 * uiStashBallManager, and finally broadcasts the matching event to every entry in
 * AllListeners.stashListeners. The StashZone on the same GameObject is fetched lazily, and all
 * button-state changes go through sZone. showJersey, showShorts, showShoes and openLocker only fan
 * an event out to the listeners, while showBalls and showGear also reconfigure the canvas first.
 */
using com.quavovel.bball.listener;
using com.quavovel.bball.manager;
using com.quavovel.bball.play.manager;
using com.quavovel.bball.ui;
using com.quavovel.bball.util;
using com.quavovel.bball.zone;
using com.quavovel.util;
using UnityEngine;

namespace com.quavovel.bball.manager
{
  /// <summary>
  /// The required StashZone guarantees that the GetComponent call in sZone finds a component on
  /// this GameObject.
  /// </summary>
  [RequireComponent(typeof(StashZone))]
  public class StashManager : BManager
  {
    

    public StashZone sZone
    {
      get
      {
        // The first access looks the component up and later reads reuse the cached field; Unity's
        // overloaded null check also re-fetches it if the cached component was destroyed.
        if(_sZone == null)
        {
          _sZone = GetComponent<StashZone>();
        }
        return _sZone;
      }
    }

    private StashZone _sZone;

    void OnEnable()
    {
      
    }

    //UI stash button callback
    public void onPlayerBtnClick(bool isOn)
    {
      // Only the switch-on call does anything, so a toggle turning off with isOn false leaves the
      // stash unchanged.
      if (isOn)
      {
        setBottomStash(StashItemType.PLAYER);
        sZone.activatePlayerBtn();

        //UI reset
        Singleton<EnvironmentManager>.Instance.mZone.stashItemManager.mZone.resetZoneState();
        Singleton<UIManager>.Instance.stashManager.sZone.ball.GetComponent<TToggle>().shouldPlayButtonSound = true;

        Singleton<UIManager>.Instance.uiStashBallManager.mZone.resetZoneState();

        Singleton<UIManager>.Instance.uiStashBallManager.mZone.ActivateBallCanvas(false, false, false);

        //Call all listeners for open stash events
        Singleton<AllListeners>.Instance.stashListeners.ForEach(x => 
                                                                {
                                                                  x.showPlayer();
                                                                });
        // This runs after every listener has handled showPlayer, so the positions are set on the
        // state the listeners leave behind.
        BManager<ChallengeManager>.Instance.uiAvatarRuleManager.setAvatarSelectionScreenPositions();
      }
    }

    public void onBallBtnClick(bool isOn)
    {
      if (isOn)
      {
        setBottomStash(StashItemType.BALL);
        showBalls();
      }
    }

    public void onGearBtnClick(bool isOn)
    {
      if (isOn)
      {
        setBottomStash(StashItemType.GEAR);
        Singleton<UIManager>.Instance.stashManager.sZone.ball.GetComponent<TToggle>().shouldPlayButtonSound = true;
        Singleton<UIManager>.Instance.uiStashBallManager.mZone.ballCardOption.SetActive(false);
        showGear();
      }
    }

    public void setBottomStash(StashItemType b)
    {
      // The button whose type is selected becomes non-interactable and the others stay clickable;
      // for example, BALL leaves player and gear interactable and ball disabled.
      sZone.player.interactable = !((b & StashItemType.PLAYER) == StashItemType.PLAYER);
      sZone.ball.interactable = !((b & StashItemType.BALL) == StashItemType.BALL);
      sZone.gear.interactable = !((b & StashItemType.GEAR) == StashItemType.GEAR);
    }

    public void openMiniGame()
    {
      // The in-app object is hidden only when it exists, so a null mObj is skipped rather than
      // dereferenced.
      if(Singleton<UIManager>.Instance.inAppManager.mZone.mObj != null)
      {
        Singleton<UIManager>.Instance.inAppManager.mZone.mObj.SetActive(false);
      }
      //UI reset
      Singleton<UIManager>.Instance.gameUIManager.mZone.bZone.reset();
      Singleton<UIManager>.Instance.gameUIManager.mZone.bZone.animatingBottomBarText(false, false, false);
      //call all listeners for open stash events
      Singleton<AllListeners>.Instance.stashListeners.ForEach(x => 
                                                              {
                                                                x.openMiniGame();
                                                              });
    }

    public void showBalls()
    {

      sZone.activeBtn(GearItemType.BALLS);
      var mZone = Singleton<UIManager>.Instance.uiStashBallManager.mZone;
      mZone.ActivateBallCanvas(true, false, true);
      mZone.avatarView.SetActive(false);
      Singleton<EnvironmentManager>.Instance.mZone.stashItemManager.mZone.resetZoneState();

      // Listeners are asked to show balls only while the container has no children, so a container
      // that is already filled is not requested again on later visits.
      if (mZone.ballTypeContainer.transform.childCount == 0 )
      {
        //call all listeners for open stash events
        Singleton<AllListeners>.Instance.stashListeners.ForEach(x =>
                                                                {
                                                                  x.showItem(GearItemType.BALLS);
                                                                });

      }
    }

    public void showJersey()
    {
      //call all listeners for open stash events
      Singleton<AllListeners>.Instance.stashListeners.ForEach(x => 
                                                              {
                                                                x.showItem(GearItemType.JERSEY);
                                                              });
    }

    public void showShorts()
    {
      //call all listeners for open stash events
      Singleton<AllListeners>.Instance.stashListeners.ForEach(x => 
                                                              {
                                                                x.showItem(GearItemType.SHORTS);
                                                              });
    }

    public void showShoes()
    {
      //call all listeners for open stash events
      Singleton<AllListeners>.Instance.stashListeners.ForEach(x => 
                                                              {
                                                                x.showItem(GearItemType.SHOES);
                                                              });
    }

    public void openLocker(bool status)
    {
      //call all listeners for open stash events
      Singleton<AllListeners>.Instance.stashListeners.ForEach(x => 
                                                              {
                                                                x.openLocker(status);
                                                              });
    }

    public void showGear()
    {
      sZone.activeBtn(GearItemType.JERSEY);
      var uiz = Singleton<UIManager>.Instance.uiStashBallManager.mZone;
      uiz.resetZoneState();
      uiz.ActivateBallCanvas(true, true, false);
      uiz.avatarView.SetActive(false);
      //call all listeners for open stash events
      Singleton<AllListeners>.Instance.stashListeners.ForEach(x => 
                                                              {
                                                                x.showGear();
                                                              });
      
      // Avatar and camera attributes are applied after the listeners have handled showGear.
      sZone.setAvatarAndCamAttributes();
    }
  }
}
