/*
 * Holds a player's profile and progress as a Unity-serializable record in which almost every value
 * is stored as text and exposed through typed properties. The numeric and boolean properties parse
 * the text on each read and fall back to 0 or false when parsing fails. They write the value back
 * only when its text form differs. Level, PlayerTitle and the ticket time call singleton managers,
 * so those reads need the managers to be ready. Reading ENABLED_SHOOT_MODE settles the shoot mode
 * and pushes the swipe-gesture flag to UserInput. ResetShootMode makes SWIPE_MODE_ENABLED go
 * through that step again.
 */
using UnityEngine;
using System;

using com.quavovel.bball.util;
using com.quavovel.bball.manager;
using com.quavovel.bball.data;
using com.quavovel.util;
using com.quavovel.bball.ui;


namespace com.quavovel.bball.api {
[Serializable]
public class userStatsData{
	
	/// <summary>
	/// These are kept as text and converted by the typed properties below, so the serialized form
	/// stays a plain set of strings.
	/// </summary>
	[SerializeField] private string xp, eloRating, softCurrency="0",hardCurrency,arenaUnlocked,selectedJerseyId,selectedShortsId,selectedShoesId;
	public string timestamp = " ";

    [SerializeField]
    private string deviceKey;

    [SerializeField] private string emailID = "0", selectedBallId = "T1", playerId = "PM_0", lastPlayedArena = "0",avatarModel = "0",ftue,shootMode = " ",defaultShootMode = " ", selectedShootMode = " ",credBoostClaimedCount;
		
	//User University details
	[SerializeField] private string m2GTicketCount = "3", m2GTicketLastGen = " ", m2GMatchesWon = "0";
	[SerializeField] private string isM2GUnlimitedPeriodOn = "false";

    [SerializeField]
    private string firstIAP = "0";
    [SerializeField]
    private string adWatched = "0";
    public string selectedUniversityId = string.Empty;
	[SerializeField] private string liveEventRound = "0";
    [SerializeField] private BallInfo userBall;
    [SerializeField]
    private string nickName;

    public string loginType, userID, leagueName;

    /// <summary>
    /// These are kept as raw text, and nothing in this type parses them.
    /// </summary>
    public string lastDailyLockerClaim = "5/10/2016 3:38:36 PM";
    public string credBoostLastOpenedTime = "5/10/2016 3:38:36 PM";
    public string adLastClaimedTime = "0";
    public string lastTimeUserRateUs = "9/1/2016 12:04:40 PM";
    public string incldThisWeekChamp = "false";

    public string NickName
    {
        get{ return nickName;}
        set{ nickName=value;}
    }

    public int CredBoostClaimCount
    {
        get { return int.Parse(credBoostClaimedCount); }
        set { credBoostClaimedCount = value.ToString(); }
    }

    public string SelectedBallId {
		get{ return selectedBallId;}
		set{ selectedBallId=value;}
	}

	public DateTime M2GTicketLastGen{
		// A stored value of zero or one character, such as the " " default, is replaced by the
		// dashboard's server time and kept, so later reads reuse it.
		get{	if(m2GTicketLastGen.Length <=1) 
				  m2GTicketLastGen = Singleton<DashboardManager>.Instance.dashboardInfo.ServerTime;
				// Convert.ToDateTime parses with the current culture. A result before the fixed
				// cutoff becomes the current UTC time, but that replacement is not written back.
				var tempDataTime = Convert.ToDateTime(m2GTicketLastGen);
				if(tempDataTime < new DateTime(2015,01,01))
					tempDataTime = DateTime.UtcNow;
				return tempDataTime;
			}
		set{
				// DateTime.ToString uses the current culture's format, which is the same form the
				// getter parses.
				string temp = value.ToString();
				if(!m2GTicketLastGen.Equals(temp))
					m2GTicketLastGen = temp;
			}
	}
	public int M2GTicketCount{
		get{
			int temp = 0;
			// TryParse leaves temp at 0 on failure, so "3" gives 3 while "abc" or null gives 0.
			int.TryParse(m2GTicketCount, out temp);
			return temp;
			}
		set{
				// Concatenating with an empty string yields value.ToString(), so 5 becomes "5".
				// The field is only reassigned when that text differs.
				string temp = string.Empty+value;
				if(!m2GTicketCount.Equals(temp))
					m2GTicketCount = temp;
			}
	}
	public int M2GMatchesWon{
		get{
			int temp = 0;
			int.TryParse(m2GMatchesWon, out temp);
			return temp;
			}
		set{
				string temp = string.Empty+value;
				if(!m2GMatchesWon.Equals(temp))
					m2GMatchesWon = temp;
			}
	}

	public int LiveEventRound{
		get{
			int temp = 0;
			int.TryParse(liveEventRound, out temp);
			return temp;
			}
		set{
				string temp = string.Empty+value;
				if(!liveEventRound.Equals(temp))
					liveEventRound = temp;
			}
	}
	public bool IsM2GUnlimitedPeriodOn{
		get{
			bool temp = false;
			// This accepts "true" or "false" in any case, so the "True" or "False" written by the
			// setter reads back correctly.
			bool.TryParse(isM2GUnlimitedPeriodOn, out temp);
			return temp;
			}
		set{
				string temp = string.Empty+value;
				if(!isM2GUnlimitedPeriodOn.Equals(temp))
					isM2GUnlimitedPeriodOn = temp;
			}
	}
	public string SelectedShoesId {
		get{ return selectedShoesId;}
		set{ selectedShoesId=value;}
	}
	public string SelectedJerseyId {
		get{ return selectedJerseyId;}
		set{ selectedJerseyId=value;}
	}
	public string SelectedShortsId {
		get{ return selectedShortsId;}
		set{ selectedShortsId=value;}
	}
	public string PlayerId {
		get{ return playerId;}
		set{ playerId=value;}
	}
	public int XP {
		get{ int temp = 0;   
				int.TryParse (xp,out temp);
				return temp;
			}
		set{string temp = string.Empty+value;
		
			if(!xp.Equals(temp))
				xp=temp;
			}
	}
	public int Level {
		// Level is derived from XP on every read and is never stored.
		get{	return Singleton<LevelManager>.Instance.getLevel(XP);}
	}
	
	public int EloRating {
		get{ int temp = 0;
			int.TryParse(eloRating,out temp);
				return temp;
			}
		set{string temp = string.Empty+value;
		
			if(!eloRating.Equals(temp))
				eloRating=temp;
			}
	}
	
	public int SoftCurrency {
		get{ int temp = 0;   
				int.TryParse (softCurrency,out temp);
				return temp;
			}
		set{string temp = string.Empty+value;
		
			if(!softCurrency.Equals(temp))
				softCurrency=temp;
			}
	}
	
	public int HardCurrency {
		get{ int temp = 0;   
				int.TryParse (hardCurrency,out temp);
				return temp;
			}
		set{string temp = string.Empty+value;
		
			if(!hardCurrency.Equals(temp))
				hardCurrency=temp;
			}
	}
	
	public int ArenaUnlocked {
		get{ int temp = 0;   
				int.TryParse (arenaUnlocked,out temp);
				return temp;
			}
		set{string temp = string.Empty+value;
		
			if(!arenaUnlocked.Equals(temp))
				arenaUnlocked=temp;
			
			}
	}
	public int AvatarModel{
		get{ int temp = 0;   
				int.TryParse (avatarModel,out temp);
				return temp;
			}
		set{string temp = string.Empty+value;
		
			if(!avatarModel.Equals(temp))
				avatarModel=temp;
		}
	}
	
	public string PlayerTitle{ //Title of the player, God of Hoops, Knght of Gami etc
		get{
			
			// The title is found by going from XP to Level, then to a title id, then to the Title
			// entry's name in the UI manager's progression data.
			int titleId = Singleton<LevelManager>.Instance.getTitle(Level);
			
			return Singleton<UIManager>.Instance.getProgressionData<Title>(progressionDataRetType.titleDataInfoContainer, titleId).name;}
	}
	
	public string EmailId {
		// A null or empty stored value falls back to the device id constant, and the stored field
		// is left unchanged.
		get{	if(!string.IsNullOrEmpty(emailID)) 
					return emailID;
				else 
					return GameConstants.DEVICE_ID;
			}
		set{
				emailID=value;
			}
	}
	
	private string loginPassword = string.Empty;
	public string password{
		get{ return loginPassword;}
		
		set{ loginPassword = value;}
    }
	
	public int LastPlayedArena {
		get{ int temp = 0;   
				int.TryParse (lastPlayedArena,out temp);
				return temp;
			}
		set{string temp = string.Empty+value;
		
			if(!lastPlayedArena.Equals(temp))
				lastPlayedArena=temp;
			}
	}
	
	
	public int FTUE {
		get{ int temp = 0;   
				int.TryParse (ftue,out temp);
				return temp;
			}
		set{string temp = string.Empty+value;
		
			if(!ftue.Equals(temp))
				ftue=temp;
			}
	}

    public int FirstIAP
    {
        get { int temp = 0;
        int.TryParse(firstIAP, out temp);
        return temp; }
        set
        {
            string temp = string.Empty+value;
        if(!firstIAP.Equals(temp))
                firstIAP=temp;
        }
    }
    public int AdWatched
    {
        get { int temp = 0;
        int.TryParse(adWatched, out temp);
        return temp; }
        set
        {
            string temp = string.Empty+value;
        if(!adWatched.Equals(temp))
                adWatched=temp;
        }
    }
	
    public BallInfo UserBall
    {
        get { return userBall; }
        set { userBall = value; }
    }

    /// <summary>
    /// This is private and not marked for serialization, so it starts false after every load. The
    /// first shoot-mode read therefore resolves through ENABLED_SHOOT_MODE.
    /// </summary>
    bool shootModeIsSet = false;

    public void ResetShootMode()
    {
        shootModeIsSet = false;
    }

    public bool SWIPE_MODE_ENABLED
    {
        get {
            // Until the mode is set, this read goes through ENABLED_SHOOT_MODE with its side
            // effects. After that it uses shootMode directly. "0" means swipe mode.
            string tempShootMode = shootModeIsSet ? shootMode : ENABLED_SHOOT_MODE;

            if(int.Parse(tempShootMode) == 0)
				return true;
			else
				return false;
			}
	}

    public string ENABLED_SHOOT_MODE
    {
        get
        {
            // An "NA" mode is settled by a random draw in [0,1] against the configured swipe
            // probability p. For example, with p=0.3 a draw of 0.25 gives "0" and a draw of 0.6
            // gives "1". When p is 0 the result is always "1". The chosen mode is also recorded as
            // the default shoot mode.
            if (shootMode.CompareTo("NA") == 0)
            {
                var randomRange = UnityEngine.Random.value;
                var swipeShootModeProba = Singleton<ItemsDataManager>. Instance.swipeModeProbability.getSwipeModeProbability();
                if (swipeShootModeProba > 0 && randomRange <= swipeShootModeProba){
                    shootMode = 0 + string.Empty;
				}
                else{
                    shootMode = 1 + string.Empty;
				}
                DEFAULT_SHOOT_MODE = shootMode;
            }
            else if (string.IsNullOrEmpty(shootMode.Trim()))
            {
                // A blank or whitespace-only mode falls back to "1".
                shootMode = 1 + string.Empty;
            }
            shootModeIsSet = true;
            // The swipe gesture is enabled for every mode except "1".
            Singleton<UserInput>.Instance.setEnableSwipeGestureBool(shootMode.CompareTo(1 + string.Empty) == 0 ? false : true);
            return shootMode;
        }
        set
        {
            // The value is stored as given, with no check. Any mode other than "1" turns the swipe
            // gesture on.
            shootModeIsSet = true;
            shootMode = value;
            Singleton<UserInput>.Instance.setEnableSwipeGestureBool(shootMode.CompareTo(1 + string.Empty) == 0 ? false : true);
        }
    }

    /// <summary>
    /// These two are write-only. They only feed the serialized fields.
    /// </summary>
    public string DEFAULT_SHOOT_MODE
    {        
        set { defaultShootMode = value; }
    }
    public string SELECTED_SHOOT_MODE
    {        
        set { selectedShootMode = value; }
    }
    
    /// <summary>
    /// This runtime-only texture and material are excluded from serialization.
    /// </summary>
    [NonSerialized] public Texture jersy;
    [NonSerialized] private Material _JersyMat;
    public Material jersyMat
    {
        get
        {
            // The first access creates a Standard-shader material using the jersy texture current
            // at that moment. Later changes to jersy do not reach it, so use UpdateJersy instead.
            if(_JersyMat == null)
            {
                _JersyMat = (_JersyMat ?? new Material(Shader.Find("Standard")));
                _JersyMat.mainTexture = jersy;
            }
            return _JersyMat;
        }
        set
        {
            _JersyMat = value;
        }
    }

    /// <summary>
    /// Both overloads act on the cached material, so jersyMat must have been read or assigned
    /// first.
    /// </summary>
    public void UpdateJersy(Texture tex)
    {
        _JersyMat.mainTexture = tex;
    }

    public void UpdateJersy(Color color)
    {
        _JersyMat.color = color;
    }
}
}
