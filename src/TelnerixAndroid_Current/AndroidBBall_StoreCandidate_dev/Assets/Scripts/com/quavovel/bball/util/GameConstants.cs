/*
 * Collects the game's fixed values in one place: shot and input tuning numbers, court bounds and
 * world positions, gear and texture names, physics tag strings, sound and music keys, and the text
 * shown on coach, result, league and tournament screens. Code reads these through the type name.
 * The one method, initializeDayValues, builds the only table here and must run before day is read.
 * Members marked const are fixed when the program is compiled and copied into each place that uses
 * them. The public static fields can be reassigned at runtime by any code, so a reader sees
 * whatever value was last stored.
 */
using UnityEngine;
using System.Collections.Generic;

namespace com.quavovel.bball.util
{
	/// <summary>
	/// Not declared static, yet every member below is const or static, so none of it depends on an
	/// instance and all of it is reached through GameConstants.
	/// </summary>
	public class GameConstants
	{

		/// <summary>
		/// A const of the MP_PlayerID enum type, which the language permits because enum values are
		/// compile-time constants.
		/// </summary>
		public const MP_PlayerID PLAYER_1_ID = MP_PlayerID.P1;
		public const float EXTRA_DRAW_TIME = 15.0f;
		/// <summary>
		/// The human shot cooldown of 2.0 equals MIN_SHOTCOOLDOWN_AI, so the AI range below never
		/// goes shorter than this value.
		/// </summary>
		public const float SHOT_COOLDOWN_TIME = 2.0f;
		public const float RIM_IMPULSE_THRESHOLD = 60f;

		/// <summary>
		/// Both force thresholds are negative, and TOO_LONG_FORCE is twice as far from zero as
		/// TOO_SHORT_FORCE (-12 against -6).
		/// </summary>
		public const float TOO_SHORT_FORCE = -6.0f;
		public const float TOO_LONG_FORCE = -12.0f;
		/// <summary>
		/// The two angle limits sit symmetrically about zero at plus and minus 0.15, a band 0.3
		/// wide.
		/// </summary>
		public const float TOO_LEFT_ANGLE = -0.15f;
		public const float TOO_RIGHT_ANGLE = 0.15f;

		/// <summary>
		/// Force and angle share the same playable range, 0.25 to 0.75, a band 0.5 wide centred on
		/// 0.5; a value of 0.8 lies above the maximum and 0.2 below the minimum.
		/// </summary>
		public const float MAX_PLAYABLE_FORCE = 0.75f;
		public const float MIN_PLAYABLE_FORCE = 0.25f;
		public const float MAX_PLAYABLE_ANGLE = 0.75f;
		public const float MIN_PLAYABLE_ANGLE = 0.25f;
		public const float MAX_CAMERA_HOLD_TIME = 1.0f;		// maximum time to allow player to hold phone upright for straightness & camera language training
		/// <summary>
		/// The minimum hold time is a quarter of MAX_CAMERA_HOLD_TIME, which leaves a 0.75 window
		/// between the two.
		/// </summary>
		public const float MIN_CAMERA_HOLD_TIME = 0.25f;
		/// <summary>
		/// Each entry doubles the previous one, 100 up to 3200 over six entries at indexes 0 to 5.
		/// readonly fixes only which array the field points to, so code can still overwrite
		/// individual elements.
		/// </summary>
		public static readonly int[] xpRange = new int[] { 100, 200, 400, 800, 1600, 3200 };

		/// <summary>
		/// Five entries rising by 5 from 40 to 60, at indexes 0 to 4; an index of 5 or more throws
		/// IndexOutOfRangeException. The readonly rule of xpRange applies here too.
		/// </summary>
		public static readonly float[] ATW_GameTime = new float []{40f, 45f, 50f, 55f, 60f};

		/// <summary>
		/// These three alert values are short, not int; ALERT_10 holds 11, ALERT_5 holds 10 and
		/// SHOW_VFX_ALERT_3 holds 4.
		/// </summary>
		public const short LOW_TIME_ALERT_10 = 11;
		public const short LOW_TIME_ALERT_5 = 10;
		public const short SHOW_VFX_ALERT_3 = 4;
	
		public const float MIN_NO_SHOT_TIME = 0.5f;	// in seconds. AFK threshold. 
		/// <summary>
		/// The win and loss offsets are unequal, so one win plus one loss nets +10 (15 plus -5),
		/// and three losses are needed to cancel one win.
		/// </summary>
		public const int SESSION_WIN_OFFSET = 15;
		public const int SESSION_LOSE_OFFSET = -5;
		/// <summary>
		/// The offsets rise by 50 per court type, from 0 for street to 200 for championship;
		/// championship is therefore 200 above street and 50 above scrimmage.
		/// </summary>
		public const int ELO_OFFSET_STREET = 0;
		public const int ELO_OFFSET_TRYOUT = 50;
		public const int ELO_OFFSET_GYM = 100;
		public const int ELO_OFFSET_SCRIMMAGE = 150;
		public const int ELO_OFFSET_CHAMPIONSHIP = 200;
		public const float RIVAL_GEAR_DOWNLOAD_TIME = 4f;	// in seconds
		
		/// <summary>
		/// The side limits are symmetric at plus and minus 11.165, a span of 22.33, while the depth
		/// runs from 0 to 18.3.
		/// </summary>
		public const float LEFT_BOUNDARY = -11.165f;
		public const float RIGHT_BOUNDAY = 11.165f;
		/// <summary>
		/// 18.3 lies about 0.2 beyond the z of HOOP_POSITION (18.0972).
		/// </summary>
		public const float FORWARD_BOUNDARY = 18.3f;
		public const float BACK_BOUNDARY = 0.0f;
	
		/// <summary>
		/// One-letter codes, one for each gear slot: jersey, shorts and shoes.
		/// </summary>
		public const string jerseySymbol    = "J";
		public const string shortsSymbol    = "P";
		public const string shoesSymbol     = "S";
	
		/// <summary>
		/// One-letter codes for three gear rarity tiers. Unlike the card sounds further down, there
		/// is no uncommon tier here.
		/// </summary>
		public const string commonGearSymbol = "C";
		public const string rareGearSymbol   = "R";
		public const string epicGearSymbol   = "E";
	
		/// <summary>
		/// The names are kept exactly as written, including the lowercase shoes beside the
		/// capitalised others. String equality in .NET is case-sensitive by default, so any match
		/// must use the same casing.
		/// </summary>
		public const string jerseyMaterialName = "Top";
		public const string shortsMaterialName = "Shorts";
		public const string shoesMaterialName 	= "shoes";
		public const string bodyMaterialName = "Body";
		
		/// <summary>
		/// Jersey and shorts textures are 512 by 512 and shoes are 256 by 256, which gives shoes a
		/// quarter of the pixel count.
		/// </summary>
		public const int JERSEY_TEXTURE_HEIGHT = 512;
		public const int SHORTS_TEXTURE_HEIGHT = 512;
		public const int SHOES_TEXTURE_HEIGHT = 256;
		
		public const int JERSEY_TEXTURE_WIDTH = 512;
		public const int SHORTS_TEXTURE_WIDTH = 512;
		public const int SHOES_TEXTURE_WIDTH = 256;

		/// <summary>
		/// University branding uses the same 512 by 512 size as the jersey.
		/// </summary>
		public const int UNIVBRANDING_TEXTURE_HEIGHT = 512;
		public const int UNIVBRANDING_TEXTURE_WIDTH = 512;
	
		/// <summary>
		/// These Vector3 fields are static but not readonly, so any code can replace them. Vector3
		/// is a struct, so reading one hands the caller a copy, and changing that copy leaves the
		/// field as it was. The target point sits 0.182 higher in y than HOOP_POSITION and about
		/// 0.02 apart in both x and z.
		/// </summary>
		public static Vector3 HOOP_POSITION = new Vector3 (0.0087f, 3.089f, 18.0972f);
		public static Vector3 HOOP_TARGET_POSITION = new Vector3 (-0.01f, 3.271f, 18.119f);

		/// <summary>
		/// All four bank-shot points share z 19.14, about 1.04 beyond the hoop's z. LEFT is at x
		/// +0.1 and RIGHT at x -0.1, so left lies on the positive x side. RIGHT_FAR keeps RIGHT's x
		/// and sits 0.07 lower.
		/// </summary>
		public static Vector3 BANKSHOT_TARGET_POSITION_CENTER = new Vector3(0f, 3.32f, 19.14f);
		public static Vector3 BANKSHOT_TARGET_POSITION_LEFT = new Vector3(0.1f, 3.32f,19.14f);
		public static Vector3 BANKSHOT_TARGET_POSITION_RIGHT = new Vector3(-0.1f, 3.32f, 19.14f);
		public static Vector3 BANKSHOT_TARGET_POSITION_RIGHT_FAR = new Vector3(-0.1f, 3.25f, 19.14f);

		/// <summary>
		/// These are plain static strings rather than const, so their values can be changed at
		/// runtime.
		/// </summary>
		public static string MSG_CLAIM_REWARD = "ClaimBag";
		public static string MSG_CLAIM_LATER = "Later";
		public static string SHOPCARD_LAYER = "Shop_Card";
	
		/// <summary>
		/// Unity compares tags by exact string, so each value must match the tag name set on the
		/// objects, character for character.
		/// </summary>
		public const string SHOTBALL_TAG = "ShotBall";
		public const string NET_TAG = "Net";
		public const string COLLIDER_GROUND_TAG = "Collider-Ground";
		public const string COLLIDER_BACKBOARD_TAG = "Collider-Backboard";
		public const string COLLIDER_RIM_TAG = "Collider-Rim";
		public const string COLLIDER_NET_TOP_TAG = "Collider-NetTop";
		public const string COLLIDER_NET_BOTTOM_TAG = "Collider-NetBottom";
		public const string COLLIDER_NET_SLOWER = "Collider-NetSlower";
		
		/// <summary>
		/// The AI cooldown range runs from 2 to 3, a window one unit wide that starts at
		/// SHOT_COOLDOWN_TIME.
		/// </summary>
		public const float MAX_SHOTCOOLDOWN_AI = 3.0f;
		public const float MIN_SHOTCOOLDOWN_AI = 2.0f;
		
		public const float MAX_ROTATIONAL_VELOCITY = 15.0f;
		
		/// <summary>
		/// Result screen labels. The CRED and XP labels end in a colon so that a number can follow.
		/// </summary>
		public const string WIN_STATUS = "YOU WON!";
		public const string LOOSE_STATUS = "YOU LOST!";
		public const string CRED_WIN = "CRED EARNED:";
		public const string CRED_LOOSE = "CRED LOST:";
		public const string XP_EARNED = "XP EARNED:";
		public const string REMATCH = "Rematch";
		public const string REMATCH_DECLINE = "Not Now";
		public const string NOTENOUGHCRED_ARENA = "You don't have enough cred to play at this court";
		
		/* All localization messages */
		public const string S_NO_NETWORK_COVERAGE = "NO NETWORK COVERAGE";
		/// <summary>
		/// Player-facing error and prompt text, kept in uppercase like most of the text here.
		/// </summary>
		public const string S_SOMETHING_WENT_WRONG = "SOMETHING WENT WRONG! KILL AND RELAUNCH THE APP";
		public const string S_GOTSTUCK = "GOT STUCK. INTERNET OR SYSTEM ERROR. PLEASE TRY AGAIN.";
		public const string S_NEW_UPDATE_AVAILABLE = "A NEW UPDATE OF THE GAME IS AVAILABLE!!";
		public const string S_PROFILE_CHANGE_REALUNCH = "KILL AND RELAUNCH THE APP FOR NEW PROFILE TO TAKE EFFECT!";
		public const string S_REGISTER_DESC = "PLEASE REGISTER TO SHARE YOUR PURCHASES ON OTHER DEVICES";
		public const string S_OOPS = "OOPS..!!";
		public const string S_NETWORKERROR = "NETWORK ERROR";
		public const string S_UPDATE = "UPDATE";
		public const string S_UPDATE_AVAILABLE = "UPDATE AVAILABLE";
		public const string S_NEWPROFILE = "NEW PROFILE";
		public const string S_REGISTER_TITLE = "FB";
		public const string S_QUIT = "QUIT";
		public const string S_TRY_AGAIN = "TRY AGAIN";
		public const string S_OK = "OK";

		/// <summary>
		/// NETWORK_ERROR differs from S_NETWORKERROR only by its trailing exclamation marks, so the
		/// two are separate strings and not interchangeable.
		/// </summary>
		public const string NETWORK_ERROR = "NETWORK ERROR!!";
		public const string NO_INTERNET_CONNECTION = "NO INTERNET CONNECTION!";
		public const string OPPONENT_LEFT = "YOUR OPPONENT HAS LEFT THE GAME";
		/// <summary>
		/// Starts with a space so it can be appended directly after a player name.
		/// </summary>
		public const string REJOINED_GAME = " HAS REJOINED THE GAME";

		public const string LEVELUP_CLAIMEDUPTO = "LCU";
		public const string NO_VIDEO_ADS = "NO VIDEO ADS AVAILABLE.";
		public const string RETURN_SOON = "RETURN SOON!";
		/// <summary>
		/// Both prompts end with a space so that a reward description can be appended. The second
		/// differs only by the word ANOTHER.
		/// </summary>
		public const string VIDEO_REWARD_DEFAULT_TEXT = "WOULD YOU LIKE TO WATCH A VIDEO FOR ";
		public const string VIDEO_REWARD_DEFAULT_TEXT_2 = "WOULD YOU LIKE TO WATCH ANOTHER VIDEO FOR ";
		
		public const float defaultFOV = 72.0f;
	
		public const string COACH_HEADING_NAME = "COACH BRINSBY";
	
		public const string BANNER_MSG_1_PART_1 = "THE FINAL SECONDS";
		public const string BANNER_MSG_1_PART_2 = "OF YOUR STATE CHAMPIONSHIP!";
	
		public const string BANNER_MSG_2_PART_1 = "IT'S ALL TIED UP!";
		public const string BANNER_MSG_2_PART_2 = "AND YOU'RE AT THE FOUL LINE...";
	
		public const string COACH_TUTMESG_FLICK = "FLICK YOUR PHONE FORWARD";
		/// <summary>
		/// The trailing spaces are part of the value and change the width of the displayed text.
		/// </summary>
		public const string COACH_TUTMESG_SWIPE = "SWIPE UP TO SHOOT!     ";
		public const string COACH_TUTMESG_ALLINWRIST = "IT'S ALL IN THE WRIST!";
		public const string COACH_TUTMESG_LEGEND = "THAT LAST SHOT WAS LEGENDARY!";
		public const string COACH_TUTMESG_RECRIUTERSAFTERU = "EVERY COLLEGE RECRUITER IS AFTER YOU.";
		public const string COACH_TUTMESG_PICKSCHOOL = "WHO WILL YOU PICK?";
		/// <summary>
		/// This line and others below use a curly apostrophe (’) where most text here uses a
		/// straight one ('). The two are different characters.
		/// </summary>
		public const string COACH_TUTMESG_ANOTHERHIGH = "ANOTHER HIGHSCHOOL STAR WHO THINKS THEY’LL BE ALL-AMERICAN? ";
		public const string COACH_TUTMESG_PERFECTSHOT = "WELL WELL, LOOKS LIKE WE'VE GOT A NATURAL!";
		public const string COACH_TUTMESG_BANKSHOT = "GOOD USE OF THE BACKBOARD!";
		/// <summary>
		/// Many coach messages come in _FLICK and _SWIPE pairs, one wording for each input style
		/// named in the text.
		/// </summary>
		public const string COACH_TUTMESG_MAKEABANKSHOT_FLICK = "NICE! YOU'VE EARNED A BOOST. TAP THE BUTTON TO FLAME ON AND GET DOUBLE POINTS";
		public const string COACH_TUTMESG_MAKEABANKSHOT_SWIPE = "OK,NOW IF YOU SWIPE LONGER YOU CAN HIT THEM OFF THE BACKBOARD.";
	
		public const string COACH_TUTMESG_HEARDBEFORE = "I’VE HEARD THAT BEFORE.";
		public const string COACH_TUTMESG_LETSEE = "ALRIGHT....LET’S SEE WHAT YOU GOT.";
		public const string COACH_TUTMESG_REALGAME = "COMPETE IN A REAL GAME.";
	
		public const string COACH_TUTMESG_MAKE3 = "MAKE 3 BASKETS";

		public const string COACH_TUTMESG_WELLWELL = "GOOD SHOT";
		public const string COACH_TUTMESG_NOWCOOKING = "NOW WE'RE COOKIN.";
		public const string COACH_TUTMESG_ALRIGHT = "NOT BAD KID, NOT BAD AT ALL.";
	
		/// <summary>
		/// The power meter messages follow the same flick and swipe pairing. Only the opening words
		/// differ between the two.
		/// </summary>
		public const string COACH_TUTMESG_POWERMETER_FLICK = "THE SPEED OF YOUR FLICK IS SHOWN IN YELLOW ON THE POWER BAR, TRY AND HIT THE RED LINE.";
		public const string COACH_TUTMESG_POWERMETER_SWIPE = "THE POWER OF YOUR SHOT IS SHOWN IN YELLOW ON THE POWER BAR, TRY AND HIT THE RED LINE.";
		public const string COACH_TUTMESG_MUCHPOWER = "TOO FAST";
		public const string COACH_TUTMESG_NOTENOUGHPOWER = "TOO SLOW";
		public const string COACH_TUTMESG_PHONESTRAIGHT_FLICK = "STRAIGHTEN OUT,HOLD THE PHONE STRAIGHT UP AND DOWN.";
		public const string COACH_TUTMESG_PHONESTRAIGHT_SWIPE = "STRAIGHTEN OUT,SWIPE STRAIGHT UP AND DOWN.";

		/// <summary>
		/// The two parts wrap a control name: part 1 ends with a space and part 2 begins with one,
		/// so joining them with the name between gives a complete sentence.
		/// </summary>
		public const string COACH_TRY_OTHER_SHOOT_MODE_1 = "YOU CAN ALSO PLAY BY ";
		public const string COACH_TRY_OTHER_SHOOT_MODE_2 = " TO SHOOT.";
		public const string COACH_SELECT_OTHER_SHOOT_MODE = "SO, WHICH CONTROL WOULD YOU LIKE TO USE?";

		public const string COACH_TUTMESG_BADKID = "LET'S SEE WHAT YOU GOT IN A REAL GAME!";
		public const string COACH_TUTMESG_HANDLEPRESSURE = "";
		public const string COACH_TUTMESG_PLAYREAL = "";
	
		public const string COACH_TUTMESG_CREDBOOST = "MAKE SURE YOU ARE PICKING UP YOUR FREE CRED REGULARLY. DON'T LET IT GO TO WASTE.";
		public const string COACH_TUTMESG_CREDBOOSTARROW = "COLLECT YOUR CRED!";
		public const string COACH_TUTMESG_KEEPPLAYING = "KEEP PLAYING AND YOU’LL MAKE TRYOUTS IN NO TIME.";
	
		public const string COACH_TUTMESG_TRYOUT = "NEW COURTS HAVE BIGGER PAYOUTS, BUT ARE TOUGHER!";
		public const string COACH_TUTMESG_CLAIMBAG = "YOU GOT HEART. I PUT A BAG OF GEAR FOR YOU IN THE SHOP.";
	
		public const string COACH_TUTMESG_CARDSUPGRADE = "THESE CARDS UPGRADE YOUR BASKETBALLS.";
		public const string COACH_TUTMESG_CARDSUPGRADE_REQUEST = "AWESOME, THIS BALL IS READY TO UPGRADE";
		public const string COACH_TUTMESG_UPGRADEBALL_1 = "UPGRADING YOUR BALL WILL ALLOW YOU TO SHOOT FASTER, INCREASE YOUR ACCURACY, AND SPEED UP YOUR STREAK METER, MEANING YOU CATCH FIRE FASTER.";
	
		public const string COACH_TUTMESG_CHOICE_OF_BALLS = "YOU'VE GOT YOUR CHOICE OF 5 BALLS. THEY ALL BEHAVE A BIT DIFFERENTLY. AN MVP WOULD KNOW HOW TO USE ALL OF THEM.";
	
		public const string COACH_TUTMESG_PLAYHARD = "PLAY HARD...";
		public const string COACH_TUTMESG_NICEGAME = "NICE GAME, WELL PLAYED.";
		public const string COACH_TUTMESG_HITMATCH = "HIT NEW MATCH AND KEEP GOIN.";

		/// <summary>
		/// Each TXT1 and TXT2 pair wraps a ball name; TXT1 ends with a space and TXT2 begins with a
		/// space or punctuation. The color=yellow tags are Unity rich text and show as colour only
		/// where rich text is enabled; elsewhere the tags appear literally.
		/// </summary>
		public const string COACH_BALL_STREET_TXT1 = "IF YOU CAN MAKE SHOTS IN THE STREET PRETTY WELL, THE ";
		public const string COACH_BALL_STREET_TXT2 = " MAY BE OVER KILL. GIVE THE <color=yellow>FAST BREAK</color> A TRY HERE. IT'S REALLY FAST AND YOU WILL BE ABLE TO SCORE HIGHER.";

		public const string COACH_BALL_TRYOUT_TXT1 = "HERE I SEE YOU ARE USING THE ";
		public const string COACH_BALL_TRYOUT_TXT2 = ", YOU MIGHT GIVE THE <color=yellow>MONEY BALL</color> A TRY HERE. IT'S GOT GREAT BOOST AND ON A COURT LIKE THIS YOU CAN EARN DOUBLE POINTS WHILE YOU ARE ON FIRE.";

		public const string COACH_BALL_GYM_TXT1 = "THIS COURT AS A TON OF LONG SHORT IN IT. ";
		public const string COACH_BALL_GYM_TXT2 = " MAY NOT BE THE BEST CHOICE HERE. I'D RECOMMEND THE <color=yellow>SHARP SHOOTER</color> TO KEEP YOUR CONSISTENCY UP, AND FIND YOU MORE SUCCESS.";

		public const string COACH_BALL_SCRIMMAGE_TXT1 = "YOU MAY LIKE THE ";
		public const string COACH_BALL_SCRIMMAGE_TXT2 = ". BUT THIS COURT HAS GOT A LITTLE BIT OF EVERYTHING AND THE <color=yellow>ALL-AROUND</color> HAS GOT YOU COVERED. A BALANCED APPROACH IS GENERALLY THE BEST APPROACH.";

		/// <summary>
		/// The same wrapping pattern as the court pairs above, here for a message about upgrading a
		/// ball from the shop.
		/// </summary>
		public const string COACH_BALL_UPGRADE_SHOP_TXT1 = "I THINK YOU'VE GRADUATED FROM THAT ";
		public const string COACH_BALL_UPGRADE_SHOP_TXT2 = ". IT'S NOT REALLY AT YOUR LEVEL ANY MORE. HEAD TO SHOP AND GET SOME BAGS TO UPGRADE IT.";

		/// <summary>
		/// A single complete message that does not need a ball name inserted.
		/// </summary>
		public const string COACH_BALL_UPGRADE_STASH_TXT = "HEY! YOUR CURRENT BALL IS READY TO UPGRADE! NO WONDER YOU'RE GETTING CRUSHED OUT THERE. HEAD TO THE STASH TO UPGRADE IT!";

		/// <summary>
		/// The escaped \" marks put literal quote characters around the game title inside the
		/// string.
		/// </summary>
		public static string NOTIFICATION_PERMISSION_SIMPLE = "\"COLLEGE BASKETBALL MVP\" would like to send you notifications";
		public static string NOTIFICATION_PERMISSION_CLAIM = "Get notified when Free Bag is available!";
		public static string NOTIFICATION_PERMISSION_TOURNAMENT = "Would you like to be notified about your leaderboard rank?";

		/// <summary>
		/// Sound and music keys are stored as static strings, so code can change them at runtime
		/// without recompiling.
		/// </summary>
		public static string PERFECT_SHOT_SOUND = "PerfectShot_Sound";
		public static string GAME_LOSE_SOUND = "GameLose_Sound";
		public static string HAPPY_MOOD_SOUND = "HappyMood_Sound";	
		public static string SAD_MOOD_SOUND = "SadMood_Sound";	
	
		/// <summary>
		/// The versus entry key differs from the normal entry key, while both share the one exit
		/// key.
		/// </summary>
		public static string BACKDROP_ENTER_NORMAL = "backdrop_enter";
		public static string BACKDROP_ENTER_M2G_VERSUS = "sfx_m2g_menu_slide_down";
		public static string BACKDROP_EXIT = "backdrop_exit";

		public static string FTUE_BG_MUSIC = "FtueBg_Music";
		public static string FTUEARENA_BG_MUSIC = "FTUE_arenaMusic";
		public static string MAIN_BG_MUSIC =  "UIThemeWaiting";
		public static string STREET_COURT_MUSIC = "StreetCourt_Music";
		public static string TRYOUT_COURT_MUSIC = "TryOutCourt_Music";
		public static string ATHELETIC_CENTER_MUSIC = "AthleticCenter_Music";
		public static string SCRIMMAGE_MUSIC = "Scrimmage_Music";
		public static string ARENA_MUSIC = "Championship_Music";
		public static string PRACTICE_COURT_MUSIC = "Practice_Music";
		public static string DUMMY_ARENA_MUSIC = "Dummy_Arena_Music";
		public static string M2G_MUSIC = "M2GMusic";


		public static string ARENA1_BIRD_CLIP = "Ambience_Arena1_bird_ambience_2_Clip";
		public static string ARENA1_CROWD_CLIP = "Ambience_Arena1_Crowd1_Clip";
		public static string FTUE_AMBIENCE_CLIP = "amb_beginning_basket_demo_crowd_lp";
		public static string FTUE_CROWD_CLIP = "amb_crowd_menu_lp";

		public static string COACH_ENTRY_SFX = "sfx_dialog_bubble_in";
		public static string COACH_EXIT_SFX = "sfx_dialog_bubble_out";
		public static string CELEBRATION_SOUND = "sfx_make_basket_celebration";
		public static string CELEBRATION_SOUND_AFTER_BASKET = "sfx_basket_celebration";	
		public static string POPUP_APPEAR_SOUND = "PopUp_Sound";
		public static string POPUP_APPEAR_SOUND_M2G_UNLOCK = "mus_BasketballMVP_Stinger_03_M2G_Intro";
		public static string PURCHASE_ENERGY_M2G = "sfx_m2g_energy_powerup";
		public static string SCROLLEFFECT_SOUND = "sfx_enrollment_scroll_click";
		public static string ACCEPT_SOUND = "sfx_accept_button";
		public static string READYTO_SHOOT_SOUND = "ReadyToShoot_Sound";
		public static string WHISTLE_SOUND = "Whistle_Sound";
		public static string BUZZER_SOUND = "Buzzer_Sound";

		/// <summary>
		/// Keys grouped by a shared M2G prefix. Several use the sfx_ or mus_ naming style and
		/// others use plain words.
		/// </summary>
		public static string M2G_INACTIVE_NODE = "cancel buzzer";
		public static string M2G_ACTIVE_NODE = "PlayShootOut";
		public static string M2G_MOVE_2_NEXT_NODE = "Next_Node_Progress";
		public static string M2G_MOVE_2_NEXT_LEVEL_NODE = "Next_Level_Progress";
		public static string M2G_MOVE_2_NEXT_NODE_PROGRESS = "sfx_m2g_ranks_moveup_lp";
		public static string HAND_GESTURE = "sfx_example_wrist_movement";
		public static string M2G_OVER_MUSIC = "March_2_Glory_Over";
		public static string M2G_NODE_OVER_FIREWORKS = "sfx_m2g_fireworks";
		public static string M2G_MOVE_MAP_2_BRACKET = "mus_BasketballMVP_Stinger_05_M2G_Fanfare";
		public static string M2G_BACKDROP_ENTER = "sfx_m2g_win_sting_just_sfx";


		public static string SHOP_INSPECT_ELEMENT = "shop inspect";

		public static string M2G_CLICKED_TAP_SOUND= "sfx_m2g_march_to_glory_just_sfx";
		public static string BB_BONUS_WON_SOUND = "Bonus_BackBoardBonusWon_Sound";
		public static string BB_BONUS_TOUCH_SOUND = "Backboard_Bonus_touch";
		public static string BB_UPGRADE_XP_APPEAR = "ball_upgrade_xp_appear";
		public static string BB_CARD_SPIN_OUT = "card_spin_out";
		public static string BB_UPGRADE_XP_EARNED = "ball_upgrade_xp_earn";
		public static string BB_BONUS_WON_OPPONENT_SOUND = "backboard_OpponentClaim";
		public static string OPPONENT_SCORE_SOUND = "score_Opponent";
		
		public static string CRED_TRANSFER_COIN_SOUND = "coin_count_lp";
		/// <summary>
		/// STREAK_FIRE_SOUND and BONUS_STREAKFIRE_SOUND hold the same string, so both fields name
		/// the same clip.
		/// </summary>
		public static string NOTHING_BUT_NET_SOUND = "Bonus_NothingButNet_Sound";	
		public static string ONFIRE_SOUND = "Bonus_OnFire_Sound";	
		public static string STREAK_FIRE_SOUND = "Bonus_StreakFire_Sound";	
		public static string STREAK_END_SOUND = "StreakEnd_Sound";
		public static string CRED_TRANSFER_SOUND = "credTicker";
		public static string CRED_TRANSFER_END_SOUND= "credTickerEnd";
		public static string REWARD_CLAIM_SOUND = "menu_RewardClaim";
		public static string LEVEL_UP_SOUND = "LevelUp_Sound";
		public static string ARENA_UNLOCKED_SOUND = "ArenaUnlocked_Sound";
		public static string BAG_ENTRANCE_SOUND = "Itemcomesout";
		public static string ACHIEVEMENT_UNLOCKED_SOUND = "Achievement_unlocked";
		public static string BONUS_STREAKFIRE_SOUND = "Bonus_StreakFire_Sound";
		public static string BOOST_BUTTON_TAP_SOUND = "push_fire_button";
		public static string BOOST_AFTERTAP_FIRE_SOUND = "ball_fire_lp";
		public static string CLOCK_TICK10_SOUND = "ClockTick10_Clip";

		public static string ARENA_TRANSITION_RIGHT = "ArenaTransition_Right";
		public static string ARENA_TRANSITION_LEFT = "ArenaTansition_Left";
		public static string ItemSelect_Sound = "ItemSelect";
		public static string FTRSEARCHING_Sound = "music_menu_searching";
		public static string OPPONENTFOUND_Sound = "menu_gameFound";	
		public static string CASH_REGISTER = "CashRegister";
		public static string SubMenu_SOUND = "Submenu_Stash";
		public static string GearItemScroll = "GearItemScroll";
		public static string CREDBURST_SOUND = "CredBurst";
		public static string PURCHASED_SOUND = "purchaseConfirm_1";
		public static string FTUE_FIRST_GESTURE_SOUND = "FtueFirstGesture_Sound";
		public static string FTUE_THIRD_SHOT_SOUND = "FtueThirdShot_Sound";
		public static string INSUFFICIENT_CURRENCY_SOUND = "InsufficientPopUp_Sound";	
		public static string ARENA_TRANSITION_RIM_SOUND = "menu_searchForGame";	
		/// <summary>
		/// The four card sound keys cover common, uncommon, rare and epic, one tier more than the
		/// gear rarity symbols.
		/// </summary>
		public static string COMMON_CARD_SOUND = "CommonCard_Sound";
		public static string UNCOMMON_CARD_SOUND = "UnCommonCard_Sound";	
		public static string RARE_CARD_SOUND = "RareCard_Sound";	
		public static string EPIC_CARD_SOUND = "EpicCard_Sound";
		public static string BALL_UPGRADE_DUST_COMMON = "Ball_UpgradeDustCommon";
		/// <summary>
		/// The gear folder path ends with a slash and the university branding path does not, so
		/// anything joined to the second needs its own separator.
		/// </summary>
		public static string gearStorageFolderPath = "Gear/";
		public static string univBrandingStorageFolderPath = "UniversityBranding";

		/* Current default Device ID*/
		public static string DEVICE_ID = string.Empty;
	
		/// <summary>
		/// Declared const, unlike most of the surrounding text, so its value is fixed when the code
		/// is compiled.
		/// </summary>
		public const string ThreePCHappyHourMsg = "3 Point Challenge!!! Play Now. Entry Fee Waived for the Happy Hour.";
		
		/// <summary>
		/// Short section labels. THREEPC holds "3PC REWARD", not a number.
		/// </summary>
		public static string SEASON = "SEASON";
		public static string CHAMPIONSHIP = "CHAMPIONSHIP";
		public static string WORLD = "WORLD";
		public static string SCHOOL = "SCHOOL";
		public static string M2G = "MARCH TO GLORY";
		public static string LEAGUE = "LEAGUE";
		public static string THREEPC = "3PC REWARD";

		/// <summary>
		/// Long explanatory texts. Each _Success and _Failure pair gives the two versions of one
		/// screen's message.
		/// </summary>
		public static string LEADERBOARD_M2G_Info_Text = "See how deep you can get on your weekly March to Glory. Players are ranked by how far they get on the map, with players that finish their march ranked by how fast they got there. Rank high for great prizes!";
		public static string QualifierText_Success = "Play well this season (week) and win great prizes for ending the week in the first, top 5, 10, and 25 positions.  Also, finish in the top 25 and move onto next week's Championship for even better prizes!";
		public static string QualifierText_Failure = "Great finish last week! You have qualified for the Championship! Tap the Championship tab and win even better prizes there";
		public static string ChampionshipText_Success = "Welcome to this weeks Championship!  You'll earn great prizes for ending the week in the first, top 5, 10 and 25 positions.  Climb the rankings by winning more cred!";
		public static string ChampionshipText_Failure = "You have yet to qualify for the Championship. Play in the season leaderboard this week and place in the top 25 to play here";

		/// <summary>
		/// Each of the three league messages puts a newline before an italic second line marked
		/// with Unity rich text i tags.
		/// </summary>
		public static string LeaguePromotionMsg = "CONGRATULATIONS! YOU ARE PROMOTED\n<i>Keep playing well to excel</i>";
		public static string LeagueDemotionMsg = "TOUGH LUCK! YOU ARE DEMOTED\n<i> play well regularly to prevent demotion</i>";
		public static string LeagueNotChangedMsg = "YOU STAYED IN THE SAME DIVISION\n<i> play well to get promoted</i>";
		/// <summary>
		/// LeagueInfoMsg1 ends with a space and LeagueInfoMsg2 begins with one, so a league name
		/// placed between them reads as a sentence.
		/// </summary>
		public static string LeagueInfoMsg1 = "Welcome to the ";
		public static string LeagueInfoMsg2 = " league. Place in the top 10 to get promoted to the next league and win awesome rewards";

		public static string M2G_UNLOCKED_TEXT_1 = "PLAY ACROSS THE COUNTRY AND CLAIM YOUR VICTORY!";
		public static string M2G_UNLOCKED_TEXT_2 = "DEFEAT MORE SCHOOLS FOR BETTER PRIZES!";
		public static string M2G_UNLOCKED_TEXT_3 = "WHO WILL GET THE FURTHEST BY THE END OF THE WEEK?";

		public static string BRK_OPEN_TEXT_MADE = "YOU'VE MADE IT TO THE";
		public static string BRK_OPEN_TEXT_FINAL = "FINAL EIGHT";
		public static string BRK_OPEN_TEXT_TAKE_CHAMP = "THREE MORE SCHOOLS AND YOU TAKE HOME THE CHAMPIONSHIP!";

		/// <summary>
		/// Three instruction lines given as separate fields, not joined into one string.
		/// </summary>
		public static string BTM_TEXT_1 = "WIN 3 GAMES TO BEAT A SCHOOL AND MOVE TO THE NEXT.";
		public static string BTM_TEXT_2 = "THE FURTHER YOU GET THE BETTER THE PRIZES.";
		public static string BTM_TEXT_3 = "GRAND PRIZES WILL BE AWARDED TO THOSE WHO MAKE IT FURTHEST OR COMPLETE THE MAP FASTEST.";

		public static string M2G_COMPLETE_TEXT = "YOU HAVE COMPLETED YOUR MARCH TO GLORY IN:";

		public static string UNIV_ENROLL_TEXT = "*BY CHANGING SCHOOLS YOU WILL LOSE ANY PROGRESS YOU HAVE MADE THIS WEEK IN MARCH TO GLORY.";

		/// <summary>
		/// A const int reward amount, fixed at 10 when the code is compiled.
		/// </summary>
		public const int FbLoginRewardAmount = 10;

		/// <summary>
		/// This field stays null until initializeDayValues runs, so reading a key from it before
		/// then throws NullReferenceException.
		/// </summary>
		public static Dictionary<System.DayOfWeek, int> day;

		/// <summary>
		/// The FTUE_ strings are readable step labels. They are grouped in the order of the
		/// first-time flow, with games numbered 1 to 5.
		/// </summary>
		public static string FTUE_APPLAUNCHED = "App Launched" ;

		public static string FTUE_PUSH_NOTIFICATION_POPUP = "Push Notification Popup";

		public static string FTUE_TNC_LINK_OPEN = "Terms n Conditions Link Opened" ;
		public static string FTUE_TNC_SHOWN = "Terms n Condition Popup Launched";
		public static string FTUE_TNC_ACCEPT = "Terms n Condition Accepted";
		public static string FTUE_TNC_REJECT = "Terms n Condition Rejected";

		public static string FTUE_PICK_SHOOTING_TECHNIQUE = "Pick Your Shooting Technique Popup";
		public static string FTUE_TOOK1stSHOT = "Took First Shot";

		public static string FTUE_RECRUITER_SCREEN = "Recruiter Message - Trigger Pick School";
		public static string FTUE_UNIV_SELECTION = "University Selection Shown";

		public static string FTUE_FIRST_COACH_SCREEN = "Coach Message 1 - Trigger Make 3 Baskets";
		public static string FTUE_MAKE_3BASKETS_1 = "3 baskets - shot 1 made";
		public static string FTUE_MAKE_3BASKETS_2 = "3 baskets - shot 2 made";
		public static string FTUE_MAKE_3BASKETS_3 = "3 baskets - shot 3 made";
		public static string FTUE_MAKE_POWER_METER_MISS = "3 baskets - shot miss";
		public static string FTUE_MAKE_LONG_SHOT_MISS = "3 baskets - shot miss - too long";
		public static string FTUE_MAKE_SHORT_SHOT_MISS = "3 baskets - shot miss - too short";
		public static string FTUE_MAKE_ALIGN_PHONE_MISS = "3 baskets - shot miss - keep phone straight";

		public static string FTUE_SELECT_SHOOT_MODE = "Selected After Terms n Conditions PopUp";
		public static string FTUE_GESTURE_POPUP_LATER = "Coach Message Gesture PopUp - Later Clicked";
		/// <summary>
		/// Ends with "Try " and a trailing space, so a control mode name can be appended to form
		/// the full label.
		/// </summary>
		public static string FTUE_GESTURE_POPUP_TRY_OTHER = "Coach Message Gesture PopUp - Try ";

		public static string FTUE_SECOND_COACH_SCREEN = "Coach Message 2 - Trigger Game 1";
		public static string FTUE_MATCH_MAKING_SCREEN_1 = "Match 1 Making Screen";

		public static string FTUE_GAME_START_1 = "Game 1 Started";
		public static string FTUE_GAME_END_1 = "Game 1 Completed"; 

		public static string FTUE_LEVEL_UP_POPUP = "Level Up Popup";
		public static string FTUE_LEVEL_UP_CLAIM_CRED = "Tap on Claim Cred in Level up Popup";
		public static string FTUE_SHOP_SCREEN = "Shop Screen";
		public static string FTUE_STASH_SCREEN = "Stash Screen - Ball Upgrade tutorial";
		public static string FTUE_BALL_UPGRADED = "Ball Upgraded";

		public static string FTUE_UNIV_SELECTION_ENROLL_PRESS = "Tap On Enroll In University Selection";
		public static string FTUE_POPUP_ENROLL_PRESS = "Tap On Enroll In PopUp";

		public static string FTUE_COACH_MESSAGE_3 = "Coach Message 3 - Trigger Game 2";
		public static string FTUE_TAP_ON_SHOOTOUT = "Tap On ShootOut After Game 1";
		public static string FTUE_TAP_ON_PLAY_HOME = "Tap On Play On Home Screen After Game 1";
		public static string FTUE_TAP_ON_PLAY_1 = "Tap On Play In Campus Court After Game 1 - Home Screen Alpha masked";
		public static string FTUE_MATCH_MAKING_SCREEN_2 = "Game 2 Match Making Screen";
		public static string FTUE_GAME_START_2 = "Game 2 Started";
		public static string FTUE_GAME_END_2 = "Game 2 Completed"; 

		public static string FTUE_TAP_ON_OK_ARENA_UNLOCK = "Tap On Ok In Court Unlocked Popup";
		public static string FTUE_TAP_ON_PLAY_STREET_COURT_2 = "Tap On Play In Campus Court After Game 2";
		public static string FTUE_TAP_ON_PLAY_TRYOUT_2 = "Tap On Play In Tryout After Game 2";

		public static string FTUE_MATCH_MAKING_SCREEN_3 = "Game 3 Match Making Screen";
		public static string FTUE_GAME_START_3 = "Game 3 Started";
		public static string FTUE_GAME_END_3 = "Game 3 Completed"; 

		public static string FTUE_COACH_MESSAGE_4 = "Coach Message 4 - Trigger Bag Purchase Tutorial";
		public static string FTUE_TAP_ON_SHOP = "Tap On Shop button";
		public static string FTUE_TAP_TO_BUY_A_BAG = "Tap To Claim A Bag - Bag Purchase Tutorial";
		public static string FTUE_CONFIRM_BAG_PURCHASE = "Tap To Open Button In Bag Info Screen";
		public static string FTUE_BAG_RECEIVED = "First Bag Claimed";
		public static string FTUE_TAP_PUT_IT_ON_NEW_GEAR = "Tap On Put It On On New Gear PopUp";

		public static string FTUE_SELECT_FAST_BREAK = "Select FastBreak In Stash";
		public static string FTUE_TAP_ON_UPGRADE_IN_STASH = "Tap On Upgrade In Stash";
		public static string FTUE_CONFIRM_UPGRADE_IN_STASH = "Confirm Upgrade Of FAST BREAK";
		public static string FTUE_TAP_CONTINUE_AFTER_BALL_UPGRADE = "Tap On Use and Play After FAST BREAK Upgrade";

		public static string FTUE_MATCH_MAKING_SCREEN_4 = "Game 4 Match Making Screen";
		public static string FTUE_GAME_START_4 = "Game 4 Started";
		public static string FTUE_GAME_END_4 = "Game 4 Completed"; 

		/// <summary>
		/// The starter pack shown and closed labels form a pair, placed between games 4 and 5.
		/// </summary>
		public static string FTUE_SHOW_STARTER_PACK_POPUP = "Starter Pack Popup Shown";
		public static string FTUE_CLOSE_STARTER_PACK_POPUP = "Starter Pack Popup Closed";

		public static string FTUE_MATCH_MAKING_SCREEN_5 = "Game 5 Match Making Screen";
		public static string FTUE_GAME_START_5 = "Game 5 Started";
		public static string FTUE_GAME_END_5 = "Game 5 Completed"; 

		/// <summary>
		/// The start and complete labels each form a pair that brackets a download.
		/// </summary>
		public static string FTUE_ASSETBUNDLE_DOWNLOADING = "Assetbundle Download Start";
		public static string FTUE_ASSETBUNDLE_DOWNLOADING_COMPLETED = "Assetbundle Download Complete";

		public static string FTUE_LOADING_START = "Loading Screen - Start";
		public static string FTUE_DASHBOARD_DOWNLOADED = "Dashboard Download Completed";

		/// <summary>
		/// Fills day with a number for each weekday, counting from Monday as 1 to Sunday as 7.
		/// Mondays to Saturdays match the DayOfWeek enum's own values, but Sunday is 0 in that enum
		/// and 7 here. For example, day[DayOfWeek.Sunday] gives 7 while (int)DayOfWeek.Sunday gives
		/// 0.
		/// </summary>
		public static void initializeDayValues()
		{
			// A new dictionary is built on every call, so calling the method again does not throw
			// on a duplicate key. Any reference to the earlier dictionary still held elsewhere
			// keeps pointing at the old one.
			day = new Dictionary<System.DayOfWeek, int>();
			day.Clear();
			day.Add(System.DayOfWeek.Monday, 1);
			day.Add(System.DayOfWeek.Tuesday, 2);
			day.Add(System.DayOfWeek.Wednesday, 3);
			day.Add(System.DayOfWeek.Thursday, 4);
			day.Add(System.DayOfWeek.Friday, 5);
			day.Add(System.DayOfWeek.Saturday, 6);
			// Once the method has finished, the dictionary holds exactly seven entries, one for
			// each DayOfWeek value, so every weekday looked up is found.
			day.Add(System.DayOfWeek.Sunday, 7);
		}
	}
}
