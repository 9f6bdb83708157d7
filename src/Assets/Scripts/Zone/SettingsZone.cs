/*
 * Groups the settings screen's inspector references into small serializable classes: on/off panel
 * pairs for sound, music and notifications, and left/right panels for the power meter and shoot
 * mode. It also holds a login status text, a version text, a bot test toggle and a tutorial popup.
 * Both resetZoneState and reset have empty bodies, so the shown code only holds these references.
 */
using System;
using com.quavovel.bball.Audio;
using com.quavovel.bball.manager;
using com.quavovel.bball.network;
using com.quavovel.bball.play.manager;
using com.quavovel.bball.util;
using com.quavovel.util;
using UnityEngine;
using UnityEngine.UI;
public class SettingsZone : com.quavovel.util.BZone {
    public Transform settingScreen;

    [System.Serializable]
    public class Audio {
        public GameObject soundOffPanel;
        public GameObject soundOnPanel;
        public GameObject musicOffPanel;
        public GameObject musicOnPanel;
    }
    public Audio audioInfo;
    [System.Serializable]
    public class Fb {
        public BText loginStatusText;
    }
    public Fb fb;
    [System.Serializable]
    public class PowerMeter {
        public GameObject leftPanel;
        public GameObject rightPanel;
    }
    public PowerMeter powermeter;
    /// <summary>
    /// Reuses the PowerMeter shape, so shoot mode also has just a left and a right panel.
    /// </summary>
    public PowerMeter shootMode;

    [System.Serializable]
    public class Notification {
        public GameObject offPanel;
        public GameObject onPanel;
    }
    public Notification notification;
    public Text version;
    public GameObject botTestToggle;
    [System.Serializable]
    public struct ShootingTutorialPopUp {
        public GameObject mObj;
        public Text description;
    }
    public ShootingTutorialPopUp tutorialPopUp;
    public override void resetZoneState() {
    }
   
    public void reset() {

    }
}
