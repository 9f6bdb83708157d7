/*
 * Holds the player's per-arena records as a list of CourtData entries. Each entry keeps its values
 * as strings that default to "0" and converts them through int properties, so string data becomes
 * usable numbers. ArenaStatsInfo copies one entry back into strings for a sync.
 */
using UnityEngine;
using System;

using com.quavovel.bball.manager;
using com.quavovel.bball.data;
using com.quavovel.util;

[Serializable]
public class userCourtData
{
	/// <summary>
	/// Null unless it is set through CourtsData or filled by deserialization; the empty constructor
	/// does not create it.
	/// </summary>
	[SerializeField] private System.Collections.Generic.List<CourtData> courtData;

    public userCourtData()
    {
    }

    public System.Collections.Generic.List<CourtData> CourtsData
    {
	    get{ return courtData;}
	    set{ courtData=value;}
	}
	
	[Serializable]
	public class CourtData
	{
		[SerializeField] private string arenaID="0",bestScore= "0", totalLosses = "0", totalWins = "0", cumulativeWins="0";
		/// <summary>
		/// Reading parses the text and yields 0 if it is not an integer. Writing 7 stores "7" and
		/// skips the assignment when the text is already equal.
		/// </summary>
		public int ArenaID{
			get{ 
					int temp = 0; int.TryParse (arenaID,out temp);
					return temp;
				}
			set{
					string temp = string.Empty+value;
			
					if(!arenaID.Equals(temp))
						arenaID=temp;
					}
		}
		
		public int BestScore{
			get{ 
					int temp = 0; int.TryParse (bestScore,out temp);
					return temp;
				}
			set{
					string temp = string.Empty+value;
			
					if(!bestScore.Equals(temp))
						bestScore=temp;
					}
		}
		
		public int TotalLosses{
			get{ 
					int temp = 0; int.TryParse (totalLosses,out temp);
					return temp;
				}
			set{
					string temp = string.Empty+value;
			
					if(!totalLosses.Equals(temp))
						totalLosses=temp;
					}
		}
		
		public int TotalWins{
			get{ 
					int temp = 0; int.TryParse (totalWins,out temp);
					return temp;
				}
			set{
					string temp = string.Empty+value;
			
					if(!totalWins.Equals(temp))
						totalWins=temp;
					}
		}
		public int CumulavtiveWins{
			get{ 
					int temp = 0; int.TryParse (cumulativeWins,out temp);
					return temp;
				}
			set{
					string temp = string.Empty+value;
			
					if(!cumulativeWins.Equals(temp))
						cumulativeWins=temp;
					}
		}
	}
}
