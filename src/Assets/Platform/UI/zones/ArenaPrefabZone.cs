/*
 * Holds Inspector references for an arena screen: background and bottom panel images, a lock
 * overlay with its description text, an inactive background and an effect prefab. Three
 * serializable groups cover a success result, a failure result and a shared title. It keeps no
 * state of its own.
 */
using UnityEngine;
using com.quavovel.util;
using UnityEngine.UI;

public class ArenaPrefabZone : BZone {
    public Image BG_Image;
    public Image BottomPanel_Image;
    public SuccessfulPanel successfulPanel;
    public FailurePanel failurePanel;
    public CommonPanel commonPanel;
    public GameObject effctPrefab;
    public Transform lockPanel;
    public Text lockDescription;
    public Transform inactiveBG;

    /// <summary>
    /// Resetting this zone changes nothing, so any cleanup of these panels happens in whatever code
    /// fills them.
    /// </summary>
    public override void resetZoneState()
    {
      
    }

    [System.Serializable]
    public struct SuccessfulPanel
    {
        public GameObject SuccessfulScreen;
        public Text Description;
        public Text Bet_Amount;
        public Text Win_Amount;
        public Text Best_Score;
        public Text WinLoss_Fraction;
        public Text Progress_Fraction;
        public GameObject rewardCred;
        public Text rewardCredText;
        public GameObject rewardDiamond;
        public Text rewardDiamondText;
        public Image progressBar;
    }

    [System.Serializable]
    public struct FailurePanel
    {
        public GameObject FailureScreen;
        public Text Description;
        public Button GetMoreCredButton;
        public Text Win_Amount;
        public Text Bet_Amount;
    }

    [System.Serializable]
    public struct CommonPanel
    {
        public Text Title;
    }
}
