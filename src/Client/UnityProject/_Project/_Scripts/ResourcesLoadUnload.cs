/*
 * Manages the perfect-shot particle effect around a match. At game start it loads the prefab from
 * Resources, instantiates it, stores it on the environment zone and parents it under the shared
 * hoop. At game end it destroys the object held by the zone and runs a garbage collection one
 * second later. The load must happen before the unload, because the unload acts on whatever the
 * zone holds.
 */
using UnityEngine;
using com.quavovel.bball.Shop;
using com.quavovel.util;
using System;
using com.quavovel.bball.play.play;
using com.quavovel.bball.VFX;
using com.quavovel.bball.play.model;
using com.quavovel.bball.api;
using com.quavovel.bball.util;
using com.quavovel.bball.tournament;
using com.quavovel.bball.PlayerInfo;
using com.quavovel.bball.game;
using com.quavovel.bball.zone;

public class ResourcesLoadUnload : Singleton<ResourcesLoadUnload>
{
    //load the following resources at game start : perfectShot VFX.
    public void LoadAtGameStart()
    {
        
        HandlePerfectShotPrefab(true);
    }
    /// <summary>
    /// This hook and LoadAtGameEnd have empty bodies.
    /// </summary>
    public void UnloadAtGameStart()
    {
    }
    public void LoadAtGameEnd()
    {
    }
    public void UnloadAtGameEnd()
    {
        HandlePerfectShotPrefab(false);
    }


    private void HandlePerfectShotPrefab(bool status)
    {
        
        if (status)
        {
            EnvironmentZone mZone = Singleton<com.quavovel.bball.manager.EnvironmentManager>.Instance.mZone;
            // The asset named PerfectShotPrefab must sit in a Resources folder, and the scene gets
            // an instantiated copy.
            ParticleSystem perfectParticleEffect = UnityEngine.Object.Instantiate(UnityEngine.Resources.Load<ParticleSystem>("PerfectShotPrefab")); ;
            mZone.perfectParticleEffect = perfectParticleEffect;
            // Parenting under the hoop makes the effect follow the hoop's transform.
            perfectParticleEffect.transform.SetParent(mZone.sharedHoopGameObject.transform);
        }
        else
        {
            UnityEngine.Object.Destroy(Singleton<com.quavovel.bball.manager.EnvironmentManager>.Instance.mZone.perfectParticleEffect);
            // The one-second delay lets Unity finish the deferred Destroy before collection runs.
            Invoke("ScheduleGC",1f);
        }
    }
    private void ScheduleGC()
    {
        GC.Collect();
    }
}
