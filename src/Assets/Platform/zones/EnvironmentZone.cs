/*
 * Holds Inspector references for the environment: court names, environment objects, skybox
 * materials, fog colours, stash and daily reward managers, a shared hoop, a net and a particle
 * effect. It has no logic, and its reset override is empty.
 */
using UnityEngine;
using com.quavovel.bball.util;
using com.quavovel.bball.manager;
using com.quavovel.bball.play.manager;
using com.quavovel.util;
namespace com.quavovel.bball.zone
{
    public class EnvironmentZone : BZone
    {
        public string[] courtArray;
        private string currentCourt;

        public Transform inGamevfxTextDisplay;
        public Stash3DManager stash3D;

        public Transform stashShopLocker;

        public ParticleSystem perfectParticleEffect;

        public GameObject[] environmentArray;
        public Material[] skyboxArray;
        public Color[] fogColors;

        public StashItemManager stashItemManager;

        public GameObject sharedHoopGameObject;
        public DailyRewardManager dailyRewMgr;
        public Transform net;

        public override void resetZoneState()
        {
        }
    }
}
