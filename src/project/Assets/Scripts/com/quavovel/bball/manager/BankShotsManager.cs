/*
 * Builds or restores a timed schedule of backboard bonuses, kept both as a list of nodes and as a
 * comma-separated string of TYPE_second pairs. bankShotListGenerator rolls a random number for
 * each second of a court's game time, maps it to a bonus type through configured ranges, and
 * pauses for a cooldown after each hit. generateBankShotsListFromString rebuilds the list from
 * such a string, and both begin with resetBankshotData, which clears the old schedule and reloads
 * the cooldown length and roll total.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

using com.quavovel.util;
using com.quavovel.bball.api;
using com.quavovel.bball.data;
using com.quavovel.bball.util;

public class BankShotsManager : Singleton<BankShotsManager> {
	
	public List<BackBoardBonusNode> bankShots = new List<BackBoardBonusNode> ();
	private string bankShotString = string.Empty;
	
	/// <summary>
	/// Seconds still to skip after a placed bonus; it counts down only while coolDownStarted is
	/// set.
	/// </summary>
	private int coolDownOffset; 
	private int total;
	private bool coolDownStarted = false;
	
	/// <summary>
	/// Second i runs from 6 up to the court's game time minus two. Example with cooldown 2: a hit
	/// at 6 skips 7 and 8 (offset 2 to 1 to 0), then at 9 the offset is reloaded and a new roll is
	/// made.
	/// </summary>
	public void bankShotListGenerator(int currentCourt)
	{
		resetBankshotData ();
		
		ItemsDataManager.BankShotsParameters bankShotsParams = Singleton<ItemsDataManager>.Instance.bankShotParamsClass;
		int startLimit = 6;
		int endLimit = (int)GameConstants.ATW_GameTime[currentCourt];
		
		int[] _d5 = bankShotsParams.returnNumberRange(BankShotTypes.DIAMOND_5, currentCourt);
		int[] _d2 = bankShotsParams.returnNumberRange(BankShotTypes.DIAMOND_2, currentCourt);
		int[] _d1 = bankShotsParams.returnNumberRange(BankShotTypes.DIAMOND_1, currentCourt);
		int[] _p3 = bankShotsParams.returnNumberRange(BankShotTypes.POINTS_3, currentCourt);
		int[] _bf = bankShotsParams.returnNumberRange(BankShotTypes.BOOSTFILLER, currentCourt);
		
		for(int i=startLimit;i<(endLimit-1);i++)
		{			
			if(coolDownStarted && coolDownOffset>0)
			{
				coolDownOffset--;
				continue;
			}
			else
			{
				coolDownOffset = bankShotsParams.returnCoolDownTimer();
				coolDownStarted = false;
			}
			
			// Range with int bounds excludes the upper bound, so the roll is 0 to total inclusive;
			// a roll inside no range leaves that second empty.
			int number = UnityEngine.Random.Range(0,total+1);
			
			// When the profile's FTUE stat is 1, second 6 is forced to the low end of the 3-point
			// range, so it lands as P3 whenever that range is well formed.
			if(Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserStats.FTUE == 1 && i == 6)
            {
                number = _p3[0];
            }
			
			//3 points
			if(number >= _p3[0] && number <= _p3[1])
			{
				bankShotString+= BackBoardBonuses.P3.ToString()+"_"+i+",";
				BackBoardBonusNode node = new BackBoardBonusNode();
				node.bankShotType = BackBoardBonuses.P3;
				node.bankShotsTimeEvent = i;
				
				bankShots.Add (node);
				
				coolDownStarted = true;
			}
			//bonus filler
			else if(number >= _bf[0] && number <= _bf[1])
			{
				bankShotString+= BackBoardBonuses.BF.ToString()+"_"+i+",";
				BackBoardBonusNode node = new BackBoardBonusNode();
				node.bankShotType = BackBoardBonuses.BF;
				node.bankShotsTimeEvent = i;
				
				bankShots.Add (node);
				
				coolDownStarted = true;
			}
			//diamond 1 
			else if(number >= _d1[0] && number <= _d1[1])
			{
				bankShotString+= BackBoardBonuses.D1.ToString()+"_"+i+",";
				
				BackBoardBonusNode node = new BackBoardBonusNode();
				node.bankShotType = BackBoardBonuses.D1;
				node.bankShotsTimeEvent = i;
				bankShots.Add (node);
				
				coolDownStarted = true;
			}
			//diamond 2 
			else if(number >= _d2[0] && number <= _d2[1])
			{
				bankShotString+= BackBoardBonuses.D2.ToString()+"_"+i+",";
				BackBoardBonusNode node = new BackBoardBonusNode();
				node.bankShotType = BackBoardBonuses.D2;
				node.bankShotsTimeEvent = i;
				bankShots.Add (node);
				coolDownStarted = true;
			}
			//diamond 5 
			else if(number >= _d5[0] && number <= _d5[1])
			{
				bankShotString+= BackBoardBonuses.D5.ToString()+"_"+i+",";
				BackBoardBonusNode node = new BackBoardBonusNode();
				node.bankShotType = BackBoardBonuses.D5;
				node.bankShotsTimeEvent = i;
				bankShots.Add (node);
				coolDownStarted = true;
			}
		}
		
		// With no bonus placed, the string falls back to P3 at second 10 while the list stays
		// empty; this also keeps the string non-empty for the comma removal below.
		if(bankShotString.Length==0)
		{
			bankShotString+= BackBoardBonuses.P3.ToString()+"_"+10+",";
		}
		
		bankShotString = bankShotString.Remove(bankShotString.Length-1);
	}
	
	public string getBankShotString()
	{
		return bankShotString;
	}
	
	public void setBankShotString(string _bankShotString)
	{
		bankShotString = _bankShotString;
	}
	
	/// <summary>
	/// Each token must be TYPE_second: a type that is not a BackBoardBonuses name, including the
	/// single empty token an empty string splits into, makes Enum.Parse throw, and a token without
	/// an underscore fails at _slot[1].
	/// </summary>
	public void generateBankShotsListFromString(string _bankShotString)
	{
		resetBankshotData();
		
		// Quotes are stripped before splitting, so a quoted value parses, and the stripped text
		// becomes the stored string.
		bankShotString = _bankShotString.Replace ("\"", string.Empty);
		
		string[] stringTokens = bankShotString.Split (',');
		
		
		
		foreach(string token in stringTokens)
		{
			BackBoardBonusNode node = new BackBoardBonusNode();
			
			string[] _slot = token.Split ('_');
			
			
			
			node.bankShotType = (BackBoardBonuses)Enum.Parse(typeof(BackBoardBonuses),_slot[0]);
			int _tmpTimeEvent = 0;
			// An unparsable second leaves the event time at 0 rather than failing.
			int.TryParse(_slot[1],out _tmpTimeEvent);
			node.bankShotsTimeEvent = _tmpTimeEvent;
			
			bankShots.Add (node);
		}
	}
	
	private void resetBankshotData()
	{
		bankShotString = string.Empty;
		bankShots.Clear();
		coolDownOffset = Singleton<ItemsDataManager>.Instance.bankShotParamsClass.returnCoolDownTimer();
		total = Singleton<ItemsDataManager>.Instance.bankShotParamsClass.returnTotal();
	}
}
