namespace com.quavovel.bball.util
{
	/// <summary>
	/// The trailing comments give the stat each achievement tracks; values run 0 to 13 in order.
	/// </summary>
	public enum InGameAchievements
	{
		BeatOpponents,						// victories
		PointsInOneGame,					//in single year
		EquipItems,                         //gear equipped
		MakeShotsInCareer,					//perfect shots
		ShotsInARow,						//no misses
		DefeatOpponentsInARow,				//streak level
		BankShotInMultiplayerMatches,		//banks
		SpendCred,							//virtual currency total spent
		WinChamoinship,						//winSeason
		OwnCompleteJersySet, 				//sweptAllDivs	
		SendEmotes, 						//sentEmojis
		UnlockCourts, 						//unlockArenaItems
		QualifyAsChamp,						//making it to top 12 in season
		SpendDiamond						//diamondTotal
	}
}
