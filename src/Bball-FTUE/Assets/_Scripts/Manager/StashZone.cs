/*
 * Keeps the stash screen's three bottom toggles in step with the shown section: activeBtn turns on
 * the ball or gear toggle for an item type, activatePlayerBtn turns on the player toggle, and each
 * turns the other two off.
 */
using System;
using com.quavovel.bball.util;
using com.quavovel.util;
using UnityEngine;
using UnityEngine.UI;

namespace com.quavovel.bball.manager
{
  // The stash screen's bottom buttons (player, ball, gear) and new-item counters.
  public class StashZone : BZone
  {
    public Toggle player;
    public Toggle ball;
    public Toggle gear;

    public GameObject ballCountParent;
    public GameObject gearCountParent;
    public Text ballCounter;
    public Text gearCounter;

    public Sprite newBall;
    public Sprite upgrade;

    [Serializable]
    public class StashFtueBall
    {
      public GameObject mObj;
      public GameObject optionContainer;
      public Button upgradeButton;
    }
    public StashFtueBall stashFtueBall;

    // Marks the button of the shown item type as the active one.
    public void activeBtn(GearItemType type)
    {
      // Any type other than BALLS, not only gear, turns the gear toggle on.
      bool isBall = type == GearItemType.BALLS;
      setOn(ball, isBall);
      setOn(gear, !isBall);
      setOn(player, false);
    }

    public void activatePlayerBtn()
    {
      setOn(player, true);
      setOn(ball, false);
      setOn(gear, false);
    }

    /// <summary>
    /// Only a changed state is written, so a toggle already in the wanted state is left alone.
    /// </summary>
    void setOn(Toggle toggle, bool status)
    {
      if (toggle.isOn != status)
      {
        toggle.isOn = status;
      }
    }

    /// <summary>
    /// A reset hides the FTUE ball option container.
    /// </summary>
    public override void resetZoneState()
    {
      stashFtueBall.optionContainer.SetActive(false);
    }
  }
}
