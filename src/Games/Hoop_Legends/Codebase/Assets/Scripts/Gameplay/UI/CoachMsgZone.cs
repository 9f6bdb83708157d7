/*
 * Holds the scene references for the coach and recruiter message boxes, the ball suggestion and
 * ball upgrade prompts, tips, claim-bag messages, the blur overlay and the shoot-mode and control
 * choice popups. The parts of each box sit in a [System.Serializable] struct, so Unity shows each
 * box as one foldout in the Inspector. The component declares no methods; other code reads these
 * fields and switches the objects on and off. The suitable-ball and current-ball values are hidden
 * from the Inspector and are filled from code at runtime.
 */
using UnityEngine;
using UnityEngine.UI;
using com.quavovel.bball.ui;
using com.quavovel.bball.manager;
using com.quavovel.bball.api;
using UnityEngine.SceneManagement;
using com.quavovel.fb;
using com.quavovel.bball.play.manager;

public class CoachMsgZone : MonoBehaviour
{
    public Image BlackBg;
    public float fadingSpeed;
    public GameObject recruiterPromptBox;
    public GameObject recruiterSprite;
    public GameObject coachPromptBox;
    public GameObject coachPromptBoxBallUp;
    public GameObject coachSprite;
    public GameObject coachSpriteBall;

    #region Structs & Throw-Ins
    //This struct for all the objects related to recruiter(Empty Bags) coach message box
    [System.Serializable]
    public struct Recruiter
    {
        public GameObject heading;
        public GameObject description;
        public GameObject continueButton;
    }


    [System.Serializable]
    public struct Coach
    {
        public GameObject heading;
        public GameObject description;
        public GameObject continueButton;
        public GameObject quitButton;
    }


    //This struct for all the objects related to ball(lower rarity) coach message box 
    [System.Serializable]
    public struct BallCoach
    {
        public Image wrongBallImage;
        public Image rightBallImage;
        public Text wrongBallName;
        public Text rightBallName;
        public GameObject heading;
        public GameObject description;
        public Button NoThanksButton;
        public Button TryItButton;
    }

    //This struct for all the objects related to next rarity ball is available(lower rarity) coach message box 
    [System.Serializable]
    public struct BallUpgradeCoach
    {
        /// <summary>
        /// self refers to the box as a whole, unlike the other structs here, which name their root
        /// mObj or have no root member.
        /// </summary>
        public GameObject self;
        /// <summary>
        /// HideInInspector only hides ballName from the Inspector; as a public field Unity still
        /// serializes it, and it is filled from code rather than wired.
        /// </summary>
        [HideInInspector]
        public string ballName;
        public GameObject heading;
        public GameObject description;
        public Button NoThanksButton;
        public Button ShopButton;
        public Button LaterButton;
        public Button StashButton;
    }


    //This struct for all the objects related to message about the new ball comming in stash coach message box 
    [System.Serializable]
    public struct FtueToast
    {
        public GameObject mObj;
        public GameObject description;
        public GameObject coach;
        public GameObject blackbg;
    }

    [System.Serializable]
    public struct ClaimBag
    {
        public GameObject mObj;
        public GameObject description;
        public GameObject coach;
        public GameObject message;
        /// <summary>
        /// blackBg here is an Image, not a GameObject as in FtueToast, so code can change its color
        /// as well as its active state.
        /// </summary>
        public Image blackBg;
    }

    [System.Serializable]
    public struct ControlSelectionPopUp
    {
        public Button selectSwipe;
        public Button selectFlick;
        public GameObject mObj;
    }
    /// <summary>
    /// Has the same swipe and flick buttons as ControlSelectionPopUp, plus a heading and two more
    /// buttons, in a separate struct type.
    /// </summary>
    [System.Serializable]
    public struct SwitchShootModeCoach
    {
        public GameObject mObj;
        public GameObject heading;
        public Button selectSwipe;
        public Button selectFlick;
        public Button tryLater;
        public Button tryOtherMode;
    }

    [System.Serializable]
    public struct BlurUI
    {
        public GameObject BlurImg;
        public GameObject StashBtn;
        public GameObject ClaimBag_Shop;
        public GameObject ShootOutBtn;
        public GameObject ArenaSelection;
        public GameObject VisitShop;
        public GameObject pointerImage;
        public GameObject playBtn;
        /// <summary>
        /// description is a Text, unlike the GameObject descriptions in the other structs, so its
        /// string can be set directly.
        /// </summary>
        public Text description;
    }

    [System.Serializable]
    public struct GameEndFTUE
    {
        public GameObject description;
        public GameObject coach;
        public GameObject Toast;
    }
    [System.Serializable]
    public struct CredBoost
    {
        public GameObject description;
        public GameObject coach;
        public GameObject blackBg;
        public GameObject Toast;
        public GameObject claimBg_blackBg;
    }
    #endregion

    /// <summary>
    /// Each of these fields is a struct, which is a value type. Copying one into a local and
    /// changing a member leaves this component unchanged, so change members through the field
    /// itself.
    /// </summary>
    public Recruiter recruiter;
    public Coach coach;
    public BallCoach ballCoach;
    /// <summary>
    /// The field keeps the spelling ballUpgardeCoach. Unity matches serialized data by field name,
    /// so renaming it without FormerlySerializedAs drops its Inspector wiring.
    /// </summary>
    public BallUpgradeCoach ballUpgardeCoach;
    public FtueToast ftueToast;
    public ClaimBag claimBag;
    /// <summary>
    /// newClaimBg reuses the ClaimBag layout, giving a second claim box with the same five parts.
    /// </summary>
    public ClaimBag newClaimBg;

    [HideInInspector]
    public string suitableBallId, suitableBallName;
    [HideInInspector]
    public int suitableBallTypeInt;

    [HideInInspector]
    public string currentBallId;
    [HideInInspector]
    public int currentBallTypeInt;
    [HideInInspector]
    public string currentBallName;
    [HideInInspector]
    public int currentBallLevelInt;

    public BlurUI blurUI;
    /// <summary>
    /// ballUpgradeTip and stashTip reuse the FtueToast layout, so each has its own mObj,
    /// description, coach and black background.
    /// </summary>
    public FtueToast ballUpgradeTip;
    public FtueToast stashTip;
    public CredBoost credBoost;
    public GameObject claimBagCoachMessage;
    public SwitchShootModeCoach coachMsgToSwitchShootMode;
    public GameEndFTUE gameEndFTUE;
    public Sprite angryFace;
    public Sprite happyFace;
    public GameObject pointerMeterMiddle;
    public ControlSelectionPopUp controlSelectionPopUp;
}
