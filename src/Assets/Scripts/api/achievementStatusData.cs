/*
 * Models an achievement status response: a status message, a list of per-achievement entries and a
 * timestamp. Each entry stores its numbers as strings and exposes them as integers.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace com.quavovel.bball.api {
[Serializable]
public class achievementStatusData {
    public string StatusMsg;
	public List<achievementStatus> AchievementStatus;
	public string timestamp= " ";
	[Serializable]
	public class achievementStatus {
		/// <summary>
		/// The getters turn empty or non-integer text into 0, so "abc" reads as 0. The setters
		/// write the decimal text only when it differs from what is stored.
		/// </summary>
		[SerializeField] private string id="0",progress="0",starAchieved="0",claimed="0";

			public int ID{
				get{ int temp = 0;   
						int.TryParse (id,out temp);
						return temp;
					}
				set{string temp = string.Empty+value;
				
					if(!id.Equals(temp))
						id=temp;
					}
			}
			
			public int Progress{
				get{ int temp = 0;   
						int.TryParse (progress,out temp);
						return temp;
					}
				set{string temp = string.Empty+value;
				
					if(!progress.Equals(temp))
						progress=temp;
					}
			}

			public int StarAchieved{
				get{ int temp = 0;   
						int.TryParse (starAchieved,out temp);
						return temp;
					}
				set{string temp = string.Empty+value;
				
					if(!starAchieved.Equals(temp))
						starAchieved=temp;
					}
			}

			public int Claimed{
				get{ int temp = 0;   
						int.TryParse (claimed,out temp);
						return temp;
					}
				set{string temp = string.Empty+value;
				
					if(!claimed.Equals(temp))
						claimed=temp;
					}
			}
	}
}
}
