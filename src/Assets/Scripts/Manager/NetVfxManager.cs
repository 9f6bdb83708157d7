/*
 * Fires triggers on the net's animator when bonus changes arrive, and when the net bonus turns on
 * it also spawns a short-lived effect under the backboard's score effect parent. The component is
 * in the shared AllListeners score-change list only while it is enabled, so callbacks arrive only
 * while it is active. The NetVfxZone it drives is looked up on the same GameObject on first use
 * and cached.
 */
using System.Collections.Generic;
using UnityEngine;
using com.quavovel.bball.listener;
using com.quavovel.bball.manager;
using com.quavovel.bball.ui;
using com.quavovel.bball.util;
using com.quavovel.util;

public class NetVfxManager : BManager, ScoreChangeListener
{
    private NetVfxZone _mZone;
    /// <summary>
    /// If the GameObject has no NetVfxZone, the cached value stays null and the lookup runs again
    /// on every access.
    /// </summary>
    public NetVfxZone mZone
    {
        get
        {
            if (_mZone == null)
            {
                _mZone = GetComponent<NetVfxZone>();
            }

            return _mZone;
        }
    }
    
    public void OnEnable()
    {
        Singleton<AllListeners>.Instance.Add<ScoreChangeListener>(
            Singleton<AllListeners>.Instance.scoreChangeListener, this);
    }

    public void OnDisable()
    {
        Singleton<AllListeners>.Instance.Remove<ScoreChangeListener>(
            Singleton<AllListeners>.Instance.scoreChangeListener, this);
    }
    
    /* ScoreChangeListener implementations */
    public void incrementScore(int score, PlayerType pType)
    {
    }

    public void showVFX(ShotType shotType, int score, bool isBankShot)
    {
    }

    public void shotMissed(PlayerType pType)
    {
    }

    public void boostEnded(PlayerType pType)
    {
    }

    public void boostStarted(ScoreBoardInfo scoreInfo, float totalIntervals, PlayerType pType, bool isBoostOn,
        BackBoardBonusType bonusType)
    {
    }
    
    public void showDrawVfx()
    {
        
    }

    /// <summary>
    /// Bonus types other than the three handled here are ignored.
    /// </summary>
    public void bonusChange(BonusType bonusType, PlayerType playerType)
    {
        switch (bonusType)
        {
            case BonusType.NET_ON:
                // A trigger stays set until the animator consumes it, so a pending off trigger is
                // cleared first; otherwise the animator could take it right after the on
                // transition.
                mZone.netAnimator.ResetTrigger(HashId.shotBonusOffTrigger);
                mZone.netAnimator.SetTrigger(HashId.shotBonusOnTrigger);
                showNetBonusOnVFX();
                break;
            case BonusType.NET_OFF:
                mZone.netAnimator.SetTrigger(HashId.shotBonusOffTrigger);
                break;
            case BonusType.NET_EARNED:
                mZone.netAnimator.ResetTrigger(HashId.shotBonusOffTrigger);
                mZone.netAnimator.SetTrigger(HashId.shotBonusEarnedTrigger);
                break;
        }
    }

    private void showNetBonusOnVFX()
    {
        GameObject netBonusVFX = null;
        netBonusVFX = Instantiate(Resources.Load("VFX_NetBonus")) as GameObject;
        // This check skips parenting and timed destruction when the loaded asset does not
        // instantiate as a GameObject.
        if (netBonusVFX != null)
        {
            // Passing false keeps the prefab's local offsets relative to the new parent rather
            // than its world position.
            netBonusVFX.transform.SetParent(Singleton<EnvironmentManager>.Instance.vfxManager.mZone.backBoardVFXManager.mZone.ScoreVFXParent.transform, false);
            // The effect is destroyed after 3 seconds, so nothing needs to track it.
            Destroy(netBonusVFX, 3);
        }
    }
}
