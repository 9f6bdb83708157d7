/*
 * Holds asset-bundle path templates and the helpers that fill them in. In the templates, "?", "*"
 * and "^" mark the places where a university name, enum name, id or index goes. Each helper uses
 * string.Replace, which changes every occurrence of its marker. The templates shown carry each
 * marker at most once, so one value goes into one place. Constants without markers are used as
 * they stand.
 */
using UnityEngine;

namespace com.quavovel.bball.util
{
	public class AssetBundlePath
	{
		/// <summary>
		/// Picks a template by pathType and puts universityName in place of "?". For Logo with "X"
		/// this gives Assets/AssetsBundles/Universities/Logos/X.png. A pathType with no case leaves
		/// the result empty, so an empty string is returned.
		/// </summary>
		public static string GetUniversityAssetPath(UniversityPathType pathType, string universityName)
		{
			string result = string.Empty;
			
			switch(pathType)
			{
			case UniversityPathType.Logo:
				result = UNIVERSITIES_LOGO;
				break;
			case UniversityPathType.DashboardInfo:
				result = DASHBOARD_INFO;
				break;
			case UniversityPathType.Jersy_Texture:
				result = JERSY_TEXTURE;
				break;
			case UniversityPathType.Ground_Texture:
				result = GROUND_TEXTURE;
				break;
			}
			return result.Replace("?", universityName);
		}

		public enum UniversityPathType
		{
			Logo,
			DashboardInfo,
			Jersy_Texture,
			Ground_Texture,
		}

		public const string ITEMS_DATA_ASSET = "Assets/AssetsBundles/Play/Data/ItemsData.asset";
		
		public const string LEAGUE_DATA_ASSET = "Assets/AssetsBundles/Play/Data/LeagueData.asset";

		/// <summary>
		/// "?" is replaced with the university name by GetUniversityAssetPath.
		/// </summary>
		public const string UNIVERSITIES_LOGO = "Assets/AssetsBundles/Universities/Logos/?.png";
	
		public const string DASHBOARD_INFO = "Assets/AssetsBundles/Universities/?/DashboardInfo.txt";

		public const string JERSY_TEXTURE = "Assets/AssetsBundles/Universities/?/Jersy_texture.png";
		
		public const string GROUND_TEXTURE = "Assets/AssetsBundles/Universities/?/Ground_texture.png";

		public const string PRACTICE_ZONE = "Assets/AssetsBundles/Practice/Prefabs/Practice.prefab";

		/// <summary>
		/// "?" becomes the PlayerType enum name, so a value named Guard gives
		/// GuardController.controller.
		/// </summary>
		public const string PRACTICE_CONTROLLER_PATH = "Assets/AssetsBundles/Practice/Animation/?Controller.controller";

		public const string TEAM_PLACEHOLDER_PATH 	 = "Assets/AssetsBundles/Avatars/Prefabs/TeamUpgrade.prefab";

		/// <summary>
		/// "?" and "*" both mark slots here; no helper shown fills this template.
		/// </summary>
		public const string PLAYER_PATH = "Assets/AssetsBundles/Avatars/Prefabs/?/*.prefab";
		
		public const string PLAYER_SKIN_PATH = "Assets/AssetsBundles/Avatars/Skins/Materials/*.mat";
		
		/// <summary>
		/// "?" is the number text; for example, '7' gives Num_7.mat.
		/// </summary>
		public const string PLAYER_NUM_PATH = "Assets/AssetsBundles/Avatars/Numbers/Materials/Num_?.mat";

		public const string MY_TEAM_JERSY_MAT = "Assets/AssetsBundles/Avatars/Materials/My_Team_Jersy.mat";

		public const string OTHER_TEAM_JERSY_MAT = "Assets/AssetsBundles/Avatars/Materials/Other_Team_Jersy.mat";

		public const string COACH_PATH = "Assets/AssetsBundles/Coaches/Prefabs/?/*.prefab";

		public static string GetPracticeControllerPath(PlayerType playerType)
		{
			return PRACTICE_CONTROLLER_PATH.Replace("?", playerType.ToString());
		}
		
		/// <summary>
		/// Turns the char into a one-character string and uses the string overload.
		/// </summary>
		public static string GetPlayerNumPath(char num)
		{
			return GetPlayerNumPath(string.Empty + num);
		}

		public static string GetPlayerNumPath(string num)
		{
			return PLAYER_NUM_PATH.Replace("?", num);
		}

		/// <summary>
		/// Only "*" is replaced, so the id becomes the material file name.
		/// </summary>
		public static string GetPlayerSkinPath(string skinId)
		{
			return PLAYER_SKIN_PATH.Replace("*", skinId);
		}
		
		/// <summary>
		/// "?" becomes the coach type's enum name and "*" the prefab id, in that order.
		/// </summary>
		public static string GetCoachPrefabPath(com.quavovel.games.football.CoachType type, string prefabId)
		{
			string original_one = COACH_PATH.Replace("?", type.ToString());
			return original_one.Replace("*", prefabId);
		}

		public const string GAME_DATA_ASSET = "Assets/AssetsBundles/Play/Data/GameData.asset";
		
		public const string ANIMATION_DATA_ASSET = "Assets/AssetsBundles/Play/Data/AnimationData.asset";
		
		public const string PLAYEVENTS_DATA_ASSET = "Assets/AssetsBundles/Play/Data/PlayEventsData.asset";
		
		/// <summary>
		/// "?" is the playbook type name and "^" the numeric id after the P prefix in the folder
		/// name.
		/// </summary>
		public const string PLAYBOOK_ASSET_PATH = "Assets/AssetsBundles/PlayBook/?/P^/PlayBookData.asset";
		
		public const string PLAYBOOK_BLUEPRINT_PATH = "Assets/AssetsBundles/PlayBook/?/BluePrints/P^.png";
		
		public const string PLAYBOOK_USER_CONTROLLER_PATH = "Assets/AssetsBundles/PlayBook/playManager.controller";
		
		public const string PLAYBOOK_PLAYER_CONTROLLER_PATH = "Assets/AssetsBundles/PlayBook/Player.controller";

		public const string BALL_DATA_ASSET = "Assets/AssetsBundles/Gears/Balls/ball.prefab";

		public const string TORSO_DATA_ASSET = "Assets/AssetsBundles/Gears/Torso/torso.prefab";

			
		/// <summary>
		/// Example: a type named Offense with id 3 gives
		/// Assets/AssetsBundles/PlayBook/Offense/P3/PlayBookData.asset.
		/// </summary>
		public static string GetPBAssetPath(com.quavovel.games.football.PlayBookType type, int id)
		{
			string original_one = PLAYBOOK_ASSET_PATH.Replace("?", type.ToString());
			original_one = original_one.Replace("^", id.ToString());

			return original_one;
		}

		/// <summary>
		/// Same substitution as GetPBAssetPath, but the index names the blueprint PNG, for example
		/// P3.png.
		/// </summary>
		public static string GetPBBluePrintPath(com.quavovel.games.football.PlayBookType type, int index)
		{
			string original_one = PLAYBOOK_BLUEPRINT_PATH.Replace("?", type.ToString());
			original_one = original_one.Replace("^", index.ToString());
			
			return original_one;
		}
	}
}
