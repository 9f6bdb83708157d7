/*
 * Groups the visual-effect references: VfxZone points at a backboard effect manager, HUD effect
 * objects, ball effect objects and an effects camera, and its zone reset does nothing. The
 * serializable classes below are plain holders, so Unity shows and saves their fields inline in
 * the inspector.
 */
using System;
using com.quavovel.football.game;
using com.quavovel.games.basketball;

using UnityEngine;
using UnityEngine.UI;
using com.quavovel.data;
using CASHFLOW_SDK;
using com.quavovel.util;

public class VfxZone : BZone
{
    public BackboardVfxManager backBoardVFXManager;
    public HUDVfx hudVfx;
    public BallVFX ballVFX;
    public GameObject vfxCamera;

    public override void resetZoneState()
    {
    }
}

[Serializable]
public class BackBoardVfx
{
    public string bonusText1, bonusText2;
}

[Serializable]
public class HUDVfx
{
    public GameObject CredAdditionEffect, GoldAdditionEffect;
}

[Serializable]
public class BallVFX
{
    public GameObject dribbleBallVfx;
    public GameObject[] BallUpgrade_InnerPopupEffects;
    public GameObject[] BallUpgrade_InnerPopupBlasts;
    public GameObject[] ballUpgrade_NewEffects;
    public GameObject[] BallUpgrade_OuterPanelEffects;

}
