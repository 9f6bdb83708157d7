/*
 * Holds references for a tournament reward popup: share, claim and close buttons, reward images
 * and texts, medal and currency sprites, addition effects, and a second grouped set in
 * M2GRewardPopUp. The zone reset itself does nothing.
 */
using com.quavovel.util;
using UnityEngine;
using UnityEngine.UI;

public class TournamentRewardPrefabZone : BZone
{
    [System.Serializable]
    public struct M2GRewardPopUp
    {
        public GameObject mObj;
        public Button fbShare;
        public Button ClaimButton;
        public Button closeButton;
        public Image BagImage, CredImage;
        public Text bagName_N_Count, CredCount, Rank;
    }

    public Button fbShare, ClaimButton, closeButton;
    public Image tournamentTypeImage, BagImage, BagGlow, CredImage;
    public Text desctiption, tournaName, bagName_N_Count, CredCount;
    public Sprite SeasonMedal, ChampionshipMedal, SchoolMedal, WorldMedal;
    public GameObject facebookLoginPopUpRef;
    public GameObject DiamondAdditionVfx;
    public GameObject CredAdditionVfx;
    public Sprite CredSprite;
    public Sprite DiamondSprite;

    public M2GRewardPopUp m2GRewardPopUp;

    public GameObject[] container;
    public GameObject TournamentContainer;

    public override void resetZoneState()
    {
    }

    /// <summary>
    /// resetZoneState does not call this, so callers must invoke it themselves. Each container slot
    /// must be assigned, because each one is dereferenced.
    /// </summary>
    public void disableContainer()
    {
        for (int a = 0; a < container.Length; a++)
        {
            container[a].SetActive(false);
        }
    }
}
