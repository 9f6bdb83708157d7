/*
 * Converts experience points into levels, titles and progress toward the next level, using the
 * progression tables served by UIManager, and applies XP gains. getLevel searches the level
 * table's xpRequired values, and getTitle maps a level onto the title table. The private
 * getXPRatio works out progress within the current level, which the public getXPRatio returns as a
 * fraction and getXPString returns as text. addXp writes the new total into the dashboard profile,
 * notifies every registered level-change listener when the level or title rises, and then passes
 * the new total to its callback.
 */
using UnityEngine;
using UnityEngine.Events;
using com.quavovel.util;
using com.quavovel.bball.manager;
using com.quavovel.bball.api;
using com.quavovel.bball.listener;
using com.quavovel.bball.util;
using com.quavovel.bball.social;
using com.quavovel.bball.ui;
using com.quavovel.bball.play.manager;
using com.quavovel.engine;
using com.quavovel.bball.task;
using com.quavovel.sound;

using com.quavovel.effects;


namespace com.quavovel.bball.manager {
	public class LevelManager : Singleton<LevelManager> {
		
		///<summary>
		///Return level of player associated with the currentXp.
		/// </summary>
		public int getLevel (int currentXp)
		{
			UIManager uMgr = UIManager.Instance;
			int count = uMgr.getProgressionData<int> (progressionDataRetType.levelCount, -1);

			bool isFirstThreeLevelTested=false;
			int start= 0,end=count-1;
			int middleLevel;

			// Runs a bounded binary search of log2(count)+2 passes over 0-based level indexes,
			// assuming xpRequired ascends. For example, with xpRequired 0,100,300,600,1000 and 350
			// XP, middle 2 (300) moves start to 2, middle 3 (600) moves end to 3, and the adjacent
			// pair then returns level 3.
			for(int i= (int)Mathf.Log(count,2)+(2);i>0;i--){
				middleLevel=(start+end)/2;

				// Once start and end are adjacent the search stops narrowing, and only these two
				// entries decide the level.
				if(((end-start)==1)){
					isFirstThreeLevelTested=true;
				}

				if(isFirstThreeLevelTested){
					int _xpRequired=uMgr.getProgressionData<Level>(progressionDataRetType.levelDataInfoContainer,end).xpRequired;
					// XP strictly above the upper entry gives level end+1; XP exactly equal to it
					// falls through to the start check.
					if(currentXp > _xpRequired ){

						return end+1;

					}else{
						_xpRequired=uMgr.getProgressionData<Level>(progressionDataRetType.levelDataInfoContainer,start).xpRequired;

						// If the XP is above neither entry, each remaining pass repeats this check
						// and the method ends by returning level 1.
						if(currentXp > _xpRequired){
							return start+1;
						}

					}
				
				}
				else{
					int _xpRequired=uMgr.getProgressionData<Level>(progressionDataRetType.levelDataInfoContainer,middleLevel).xpRequired;

					if(currentXp < _xpRequired){
						end=middleLevel;
					}else if(currentXp > _xpRequired){

						start=middleLevel;
					}else if(currentXp==_xpRequired){

						// An exact hit on a middle entry returns its level at once; levels are
						// 1-based while the indexes are 0-based.
						return (middleLevel+1);
					}
				}
			}

			// Also reached when the XP does not exceed the lowest entries.
			return 1;
		}
		
		///<summary>
		///Return title of player associated with the given level.
		/// </summary>
		public int getTitle (int level)
		{
		
			UIManager uMgr = UIManager.Instance;
			int count = uMgr.getProgressionData<int> (progressionDataRetType.titleCount, -1);
			// Title indexes are 0-based, and the scan stops at the first title that needs a higher
			// level. With titles requiring levels 1, 5 and 10, level 7 returns 1, and a level
			// below the first requirement returns 0.
			int currentTitle = 0;
			for (int counter = 0; counter < count; counter++) {
				int _levelRequired = uMgr.getProgressionData<Title> (progressionDataRetType.titleDataInfoContainer, counter).levelRequired;
				if (level >= _levelRequired) {currentTitle =counter;}else {break;}
			}
		
			return currentTitle;
		}

		public void addXp(int valueToAdd,UnityAction <int> onComplete){
		
			
			int _curXP = DashboardManager.Instance.dashboardInfo.UserProfileData.UserStats.XP;
			int oldLevel = getLevel(_curXP);
			int oldTitle = getTitle(oldLevel);
			
			/*****Updating*****/
			_curXP += valueToAdd;
			// The profile holds the new total before any listener is called, so listeners read the
			// updated XP.
			DashboardManager.Instance.dashboardInfo.UserProfileData.UserStats.XP = _curXP;
			int newLevel = getLevel(_curXP);
			
			// Listeners hear only of a rise; a negative valueToAdd that lowers the level raises no
			// event.
			if(newLevel>oldLevel){
				foreach(ILevelChangeListener listeners in AllListeners.Instance.levelChangeListeners){
					listeners.levelChanged(true);
				}				
			}	
			
			int newTitle = getTitle(getLevel(_curXP));

			if(newTitle > oldTitle){
				string _titleName = UIManager.Instance.getProgressionData<Title>(progressionDataRetType.titleDataInfoContainer,newTitle-1).name;
				foreach(ILevelChangeListener listeners in AllListeners.Instance.levelChangeListeners){
					listeners.titleChanged(true);
				}
			}

			// The callback receives the total after the addition.
			onComplete(_curXP);
		}
		
		///<summary>
		///Return XP ratio between credValue to be given and  XP required to level up.  ex: 50/300 Where 300 is required xp to reach next level
		/// </summary>
		public float getXPRatio (int currentLevel,int currentXP)
		{

			int xp_CurrentProgress=0;
			int XP_Diff=0;

			getXPRatio (currentLevel,currentXP,out xp_CurrentProgress,out XP_Diff);

			// A span of zero is shown as a full bar; this happens at max level, where the private
			// overload sets both requirements to currentXP.
			float ratio = XP_Diff == 0 ? 1f : ((float)xp_CurrentProgress / XP_Diff);
			return ratio;
		}

		
		///<summary>
		///Return XP ratio between credValue to be given and  XP required to level up in the form of string  ex: 50/300 Where 300 is required xp to reach next level
		/// </summary>
		public string getXPString (int currentLevel,int currentXP)
		{
			int xp_CurrentProgress=0;
			int XP_Diff=0;
			
			getXPRatio (currentLevel, currentXP,out xp_CurrentProgress,out XP_Diff);
			
			// e.g. "50/300", or "0/0" at max level.
			string xp_String = xp_CurrentProgress+"/"+XP_Diff;
			return xp_String;
		}
		
		/// <summary>
		/// Below the level count, progress is currentXP minus the requirement at index
		/// currentLevel-1, and the span is the requirement at index currentLevel minus that same
		/// value. With 300 and 600 and 350 XP this gives 50 of 300. currentLevel must be at least
		/// 1.
		/// </summary>
		private void getXPRatio (int currentLevel,int currentXP, out int xp_CurrentProgress, out int XP_TotalDiff)
		{
			int nextLevelRequirement = 0;
			int currentLevelRequirement = 0;
			
			// At or above the level count both requirements equal currentXP, so the progress and
			// the span are both 0.
			if(currentLevel>=UIManager.Instance.getProgressionData<int>(progressionDataRetType.levelCount,-1)){
				nextLevelRequirement=currentXP;
				currentLevelRequirement=currentXP;
			}else{
				nextLevelRequirement = UIManager.Instance.getProgressionData<Level>(progressionDataRetType.levelDataInfoContainer,currentLevel).xpRequired;
				currentLevelRequirement = UIManager.Instance.getProgressionData<Level>(progressionDataRetType.levelDataInfoContainer,currentLevel-1).xpRequired;
			}
			
			xp_CurrentProgress = currentXP - currentLevelRequirement;
			XP_TotalDiff = nextLevelRequirement - currentLevelRequirement;
		}
	}
}
