/*
 * Fills the end-of-game player card for either the user or the rival: name, level, the selected
 * ball's heading, level and sprite, and the university logo. User values come from the dashboard
 * profile and rival values from the RivalData singleton. Both branches look up the ball through
 * the environment zone's stash item manager and load the logo from one university logo asset
 * bundle.
 */
using UnityEngine;
using UnityEngine.UI;
using com.quavovel.bball.util;
using com.quavovel.bball.api;
using com.quavovel.util;
using com.quavovel.bball.manager;
using com.quavovel.bball.ui;

public class GameEndPlayerInfoZone : BZone {

    //Player views
    [Header("Images")]
    public Image BGImage;
    public Image BallImage;
    public Image UnivImage;

    [Header("Texts")]
    public Text Name;
    public Text Level;
    public Text BallName;
    public Text BallLevel;
    [Header("Sprites")]
    public Sprite winBGSprite;
    public Sprite looseBGSprite;

    public void showValues(PlayerType pType, bool isWon)
    {
        // The logo bundle is looked up once, before the switch. Each branch then loads its sprite
        // from it using the id that branch supplies.
        AssetBundle univLogoAB = Singleton<AssetBundleManager>.Instance.getAssetBundle(Singleton<DashboardManager>.Instance.dashboardInfo.AssetBundleData.UniversityLogos);

        // A PlayerType other than USER or RIVAL matches no case, so every field keeps its previous
        // value.
        switch (pType)
        {
            case PlayerType.USER:
                Name.text = Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserStats.NickName;
                Level.text = Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserStats.Level.ToString();

                //setting ball values
                string uSbID = Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserStats.SelectedBallId;
                BallInfo bI = Singleton<EnvironmentManager>.Instance.mZone.stashItemManager.getBallData(uSbID);
                BallName.text = bI.heading;
                BallLevel.text = bI.level.ToString();
                BallImage.sprite = bI.ballSprite;

                //setting University sprite
                UnivImage.sprite = Singleton<AssetBundleManager>.Instance.
                    loadAsset<Sprite>(Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserStats.selectedUniversityId, univLogoAB);
                break;

            case PlayerType.RIVAL:
                Name.text = Singleton<RivalData>.Instance.NN;
                Level.text = Singleton<RivalData>.Instance.PL.ToString();
                //setting ball values
                string rSbID = Singleton<RivalData>.Instance.sbID;
                // This is the same lookup as in the user branch, keyed by the rival's sbID instead
                // of the user's selected ball id.
                BallInfo bI1 = Singleton<EnvironmentManager>.Instance.mZone.stashItemManager.getBallData(rSbID);
                BallName.text = bI1.heading;
                BallLevel.text = bI1.level.ToString();
                BallImage.sprite = bI1.ballSprite;
                //setting University sprite
                UnivImage.sprite = Singleton<AssetBundleManager>.Instance.
                    loadAsset<Sprite>(Singleton<RivalData>.Instance.UN, univLogoAB);
                break;
        }

    }
    

    /// <summary>
    /// Overriding with an empty body means nothing runs when this zone is refreshed.
    /// </summary>
    public override void refreshZoneState(bool state)
    {
    }


    public override void resetZoneState()
    {
        
    }
}
