/*
 * Top-level game UI zone that ties together the info, top, bottom and pause panels along with
 * popup, button, promo and logo references. It offers helpers that show, hide or reposition these
 * panels. Both resetZoneState and updateHomeScreen show the top panel and the bottom zone, but
 * only the full reset also returns the info panel to its home state. setGameUI switches the home,
 * top and bottom parts independently, while resetBottomBar and resetTopBar move bar edges through
 * RectTransform offsets.
 */
using UnityEngine;
using UnityEngine.UI;
using com.quavovel.util;
using com.quavovel.bball.zone;
using com.quavovel.bball.api;
using com.quavovel.bball.manager;
using com.quavovel.fb;
using com.quavovel.bball.play.manager;
using com.quavovel.bball.enums;

namespace com.quavovel.bball.ui
{	
	public class GameUIZone : BZone
	{		
		public Transform canvas;		
		public Transform gamePanel;		
		public InfoPanel infoPanel;		
		public TopPanel topPanel;		
		public BottomZone bZone;		
		public PauseMenuPanel pMPanel;
        public Transform Arena;
        public Button fbButton;
        public GameObject fbPromoSet;//this is for any information about fb login benefits by default after loading the game.
        public Sprite defaultImage;//this is for the default user image
        public Transform genericPopUp;            //Generic pop up object which is set active and reset everytime new pop up comes 
        public Transform popUpGeneric;            // Generic pop up 
        public Transform topBottomMask;//the leftmask, right mask, topmask and bottom mask
        public Button nextButton;            //The next button to push the fucking messages Down the line
        public Button M2GButton;//Button that rights atop fo the "3 xtra hard cred" image
        public GameObject Toast; //Generic tooltip, which shows up when user clicks on UI object
        public Transform RateUsPopUp;
        public GameObject M2GGenericPopup;
        public GameObject gameWin;
        public GameObject gameLose;
        public Loading loader;
        public BImage universityLogo;
        public GameObject credBoost;
        public GameObject credBoostImage;
        public Text achievementIcon_Ticker;
        public GameObject[] universityLogosInScreen;
        public GameObject ftueCoachMessages;
        public SwitchShootMode switchShootModePanel;
        public M2GButtonState marchToGlory ;
        public Transform credMadnessPromoCoinPos;
        public TopBar topBar;
        public GameObject FbLoginPopup;

		public override void resetZoneState()
		{
			// The info panel is reset first. Its reset shows Home and mObj, hides Profile and
			// enables the new home screen panel.
			infoPanel.resetZoneState();			
            topPanel.resetZoneState(true);
			ExtensionMethods.SetActive(bZone, true);
		}

        /// <summary>
        /// Works like resetZoneState but leaves the info panel untouched, so whatever it currently
        /// shows stays.
        /// </summary>
        public void updateHomeScreen()
        {
            topPanel.resetZoneState(true);
            ExtensionMethods.SetActive(bZone, true);            
        }

        /// <summary>
        /// top and bottom default to false, so setGameUI(true) shows only the home panel and
        /// setGameUI(false) hides all three.
        /// </summary>
        public void setGameUI(bool info, bool top = false, bool bottom = false)
        {
            ExtensionMethods.SetActive(infoPanel.Home, info);
            Singleton<UIManager>.Instance.enableNewHomeScreenPanel(info);
            ExtensionMethods.SetActive(topPanel.mobj, top);

            ExtensionMethods.SetActive(bZone, bottom);
        }


        /// <summary>
        /// offsetMin is the lower-left corner relative to the anchors. For example, (0, 120) moves
        /// the bottom edge up 120 units and keeps the left edge at its anchor.
        /// </summary>
        public void resetBottomBar(Vector2 position)
        {
            bZone.transform.GetComponent<RectTransform>().offsetMin = position;
        }

        /// <summary>
        /// offsetMax is the upper-right corner relative to the anchors, so (0, -80) brings the top
        /// edge 80 units down. status shows or hides the user info and hall of famer blocks
        /// together.
        /// </summary>
        public void resetTopBar(Vector2 position, bool status)
        {            
            topPanel.mobj.transform.GetComponent<RectTransform>().offsetMax = position;
            
            topPanel.userInfo.mObj.SetActive(status);
            topPanel.hallOfFamer.mObj.SetActive(status);
        }
    }

    #region Generic Structs
    /// <summary>
    /// InfoPanel, PauseMenuPanel and TopPanel are serializable classes embedded in GameUIZone
    /// through its fields, so their members are wired on the zone in the Inspector.
    /// </summary>
    [System.Serializable]
	public class InfoPanel
	{
		public Transform Home, mObj, Profile, DailyReward;
        public PlayPanel playPanel;
        public Transform newLockerAvailable;
        public GameObject newPlayPanel;
        public Text worldRanking;

        [System.Serializable]
        public struct PlayPanel
        {
            public GameObject play;
            public GameObject ArenaSelection;
            public GameObject FindTheRival;
        }

		public void resetZoneState()
		{            
			ExtensionMethods.SetActive(Home, true);
            Singleton<UIManager>.Instance.enableNewHomeScreenPanel(true);

            ExtensionMethods.SetActive(Profile , false);

            ExtensionMethods.SetActive(mObj , true);
		}

        /// <summary>
        /// Reaches credBoost and credBoostImage through the UIManager singleton, so it throws if
        /// gameUIManager or its mZone is still null.
        /// </summary>
        public void setHomePanel(bool status)
        {
            ExtensionMethods.SetActive(Home, status);
            Singleton<UIManager>.Instance.enableNewHomeScreenPanel(status);
            Singleton<UIManager>.Instance.gameUIManager.mZone.credBoost.SetActive(status);
            Singleton<UIManager>.Instance.gameUIManager.mZone.credBoostImage.SetActive(status);
        }
	}


	[System.Serializable]
	public class PauseMenuPanel
	{
		public GameObject pauseMenu;        
		public MenuAudioPanel audioPanel;
        public PracticeMenuAudioPanel practiceAudioPanel;
		public GameObject menuPanel, quitPanel;
		public GameObject quitButton;

        /// <summary>
        /// The main and practice audio panels have identical members but separate struct types,
        /// each with its own on and off objects for sound and music.
        /// </summary>
        [System.Serializable]
        public struct MenuAudioPanel
        {
            public GameObject soundOffPanel;
            public GameObject soundOnPanel;
            public GameObject musicOffPanel;
            public GameObject musicOnPanel;
        }
        [System.Serializable]
        public struct PracticeMenuAudioPanel
        {
            public GameObject soundOffPanel;
            public GameObject soundOnPanel;
            public GameObject musicOffPanel;
            public GameObject musicOnPanel;
        }
	}


	[System.Serializable]
	public class TopPanel
	{
		public Transform mobj;
        public Text totalCreds, totalDiamonds;
		public BImage diamondPlus, credPlus;        
		public Transform backButton;
        public Image CredImage, DiamondImage;
        public UserInfo userInfo;
        public HallOfFamer hallOfFamer;
        public TopZone topZone;
        public InfoBoardZone infoBoardZone;
        public DependentObjects topPanelDependencies;
        public RawImage ProPic;
               

        [System.Serializable]
        public struct UserInfo
        {
            public GameObject mObj;
            public Text levelNo;
            public Text playerName;
            public BImage XP_Progress;

            public void resetZoneState()
            {
                mObj.SetActive(false);
            }
        }

        [System.Serializable]
        public struct HallOfFamer
        {
            public GameObject mObj;
            public Text title;
        }

        public void setBackButton(bool status)
        {
            ExtensionMethods.SetActive(backButton, status);          
        }

        /// <summary>
        /// Only sets mobj active or inactive according to status; children such as userInfo keep
        /// their own states.
        /// </summary>
        public void resetZoneState(bool status)
        {
            ExtensionMethods.SetActive(mobj , status);           
        }

        public void changeTitle(string title)
        {
            // The title is upper-cased with the current culture before display, so "rookie"
            // becomes "ROOKIE"; a null title throws.
            hallOfFamer.title.text = title.ToUpper();
        }
		

	}
    #endregion Generic Structs
}
