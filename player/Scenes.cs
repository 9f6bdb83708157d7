// The host's scene code: what the game's Unity scenes would hold. No .unity files came with the game, so this builds the
// main scene (the managers and zones of shared/notes/jobs.md §1), the splash scene the code unloads and the five court
// scenes EnvironmentManager loads additively. Components are added by type name, so a class still out of the build is
// skipped with a note on stderr. EngineHost fills the serialized references left unset (see EngineHost.cs); this file
// sets only what a job needs from the scene (court names, prefabs, the court's colliders, runtime-only slots left empty).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

namespace Player
{
	public static class Scenes
	{
		public const string Splash = "QuavovelLogoVideoLauncher";
		public const string Main = "Gameplay";
		// EnvironmentZone.courtArray: 0 street, 1 tryout, 2 gym, 3 scrimmage, 4 arena (also practice and tutorial).
		public static readonly string[] Courts = { "Court_Street", "Court_Tryout", "Court_Gym", "Court_Scrimmage", "Court_Arena" };

		static Assembly s_Game;
		/// <summary>
		/// The game assembly is loaded once, on first use.
		/// </summary>
		static Assembly Game => s_Game ??= Assembly.Load("Assembly-CSharp");

		// Registers every scene and loads the splash and main scenes, as the player does at launch (GameManager.OnEnable
		// and the other managers' Awake/OnEnable run here; their Start on the first EngineHost.Step). Set
		// EngineHost.PersistentDataPath first; to boot again in one process, call EngineHost.Reset() before.
		public static void Boot()
		{
			EngineHost.BundleIdentifier = "com.quavovel.collegebb"; // the game's own id (store product ids, update and rate-us links)
			Register();
			// The splash loads alone first and the main scene is added beside it, so both stay
			// loaded until the code unloads the splash itself.
			EngineHost.LoadScene(Splash);
			EngineHost.LoadScene(Main, LoadSceneMode.Additive);
			// Made active so objects created from here on go into the main scene rather than the
			// splash's.
			SceneManager.SetActiveScene(SceneManager.GetSceneByName(Main));
			AfterMainBuilt();
		}

		/// <summary>
		/// Can also run on its own to make the scenes loadable. Build indexes are: splash 0, main
		/// 1, courts 2 to 6 in Courts order.
		/// </summary>
		public static void Register()
		{
			string assets = System.IO.Path.Combine(AppContext.BaseDirectory, "Assets", "Resources");
			// The Resources folder beside the binary is used only when the set path does not exist
			// and this one does.
			if (!System.IO.Directory.Exists(EngineHost.ResourcesPath) && System.IO.Directory.Exists(assets)) EngineHost.ResourcesPath = assets;
			foreach (var spec in ResourcePrefabs) ResourcePrefab(spec[0], spec.Skip(1).ToArray());
			EngineHost.RegisterScene(Splash, () => new GameObject("VideoLauncher"), 0);
			EngineHost.RegisterScene(Main, BuildMain, 1);
			for (int i = 0; i < Courts.Length; i++) EngineHost.RegisterScene(Courts[i], BuildCourt, 2 + i);
		}

		// ---- the main scene ----
		// SocketManager is left to Singleton<SocketManager>.Instance (made on first use): its Awake reads the AI avatar, which
		// exists only after login.
		// In creation order, which is the order of Awake/OnEnable (the project's script execution order: services first,
		// GameManager, whose OnEnable starts the boot, last).
		static readonly string[][] MainObjects =
		{
			new[] { "Managers", "AllListeners", "BagManager", "ItemsDataManager", "FacebookManager", "FBLoginManager",
				"FBFriendManager", "FirebaseManager", "LocalPushNotification", "TournamentRewardManager", "LeaguePromotionPopUpController",
				"BallShopPurchaseManager", "BallArchitectureManager", "GearArchitectureController", "GameResultDataManager",
				"BotIDManager", "EloCalculatorManager", "AchievementController", "PromotionsManager", "AppStatusManager",
				"Touch3DManager", "CheatButtons" },
			new[] { "DashboardManager", "DashboardManager" },
			new[] { "AssetBundleManager", "AssetBundleManager" },
			new[] { "GameAudioManager", "GameAudioManager" },
			new[] { "ChallengeManager", "ChallengeManager", "UiAvatarRuleManager", "AroundTheWorldRuleManager", "PracticeRuleManager",
				"TutorialRuleManager", "DribbleShootOutRuleManager", "ThreePCRuleManager", "TimerController" },
			new[] { "TeamManager", "TeamManager", "TeamZone" },
			new[] { "EnvironmentManager", "EnvironmentManager", "EnvironmentZone" },
			new[] { "BackboardVfx", "BackboardVfxManager", "BackboardVfxZone" },
			new[] { "SocketIO", "PublicServerSocket", "MPHubSocket", "OnlineMonitorSocket" },
			new[] { "UIManager", "UIManager", "UIZone" },
			new[] { "Canvas/Game", "GameUIManager" },
			new[] { "Canvas/LoadingManager", "LoadingManager", "LoadingZone" },
			new[] { "Canvas/HomeScreenDisplayManager", "HomeScreenDisplayManager" },
			new[] { "Canvas/TournamentManager", "TournamentManager" },
			new[] { "Canvas/M2GLeaderboardManager", "M2GLeaderboardManager" },
			new[] { "UIManager/M2GManager", "M2GManager" }, // inside the UI manager's object, which a bag's screen hides (ShopCardManager.Start) and shows again
			new[] { "Canvas/ThreePCManager", "ThreePCManager" },
			new[] { "Canvas/CoachMsgManager", "CoachMsgManager" },
			new[] { "Canvas/FBPWFuiManager", "FBPWFuiManager" },
			new[] { "Canvas/LevelUpManager", "LevelUpManager" },
			new[] { "Canvas/UIStashBallManager", "UIStashBallManager" },
			new[] { "Canvas/SevenDayRetentionManager", "SevenDayRetentionManager" },
			new[] { "Canvas/Game/Chat", "ChatManager" },
			new[] { "GameManager", "GameManager", "GameZone", "LiveEventTimeController" },
		};


		// Screens that show and hide their own object (gameObject.SetActive in their code, or through a field: SameObject): they start hidden.
		static readonly string[] StartInactive =
		{
			"GameUIManager", "TournamentManager", "M2GMapManager", "ProfileManager", "StashManager", "GameEndManager",
			"LevelUpManager", "SettingsManager", "TutorialManager", "FBPWFuiManager", "ArenaManager", "M2GBracketManager",
			"FindTheRivalManager", "ThreePCScoreHudManager", "SlotRewardedBagManager",
		};

		// GameObject fields that are a manager's own object (the code shows the panel through the field): zone, field path, manager
		// (or another field of the zone: the same object).
		static readonly string[][] SameObject =
		{
			new[] { "GameUIZone", "infoPanel.playPanel.FindTheRival", "FindTheRivalManager" },
			new[] { "ThreePCScoreHudZone", "mObj", "ThreePCScoreHudManager" },
			new[] { "ProfileZone", "profile.mobj", "ProfileManager" },
			new[] { "TutorialZone", "tutorialPanel", "TutorialManager" },
			new[] { "ChatZone", "scrollContent", "ScrollParent" }, // the chat's pages are read where its code puts them
			// the court screen Play shows (GameManager.onSelectArena), which Home hides as the play panel's ArenaSelection
			new[] { "GameZone", "bucketchallenge.arenaSelectionScreen", "ArenaManager" },
			new[] { "HomeScreenDisplayZone", "bagSlotContainer.mObj", "SlotRewardedBagManager" }, // the home bag slots' holder (shown after the log-in)
		};

		// Prefabs the code instantiates from Resources, with the components it reads off the copy.
		static readonly string[][] ResourcePrefabs =
		{
			new[] { "GoogleAnalyticsManager", "GoogleAnalyticsManager" }, new[] { "GoogleAnalyticsManager/AnayticsTrackerProd", "GoogleAnalyticsV3" },
			new[] { "ArenaImgPrefab_ChampArena", "Image" }, new[] { "ArenaImgPrefab_1", "Image" }, new[] { "ArenaImgPrefab_2", "Image" },
			new[] { "ArenaImgPrefab_3", "Image" }, new[] { "ArenaImgPrefab_4", "Image" }, new[] { "ArenaImgPrefab_5", "Image" },
			new[] { "Bag_Prize_Text", "Text" },
			new[] { "UniGearSetPopUp", "UniGearSetPopUpController" },
			new[] { "BagClaimPopUp" }, new[] { "VFX_NetBonus" },
		};

		// The avatar prefabs TeamManager instantiates: every part on the avatar's own object, as the code's GetComponent calls expect.
		static readonly string[] AvatarParts =
		{
			"PlayerAvatarZone", "PlayerTransformController", "PlayerInputController", "PlayerAnimatorController",
			"PlayerAnimationEventListener", "PlayerShotCalculator", "BallDribble", "DribbleBallAudioController", "PlayerBotController",
		};

		/// <summary>
		/// Builds the main scene in dependent steps: objects and managers, a first wiring, hand-set
		/// references, a second wiring for what those added, then popup animators, inspector
		/// numbers, and the screens that start hidden.
		/// </summary>
		static void BuildMain()
		{
			// Tagged MainCamera so Camera.main finds it.
			var camera = new GameObject("Main Camera") { tag = "MainCamera" };
			camera.AddComponent<Camera>();
			Add(camera, "CameraController");
			var uiCamera = new GameObject("UICamera");
			var uiCam = uiCamera.AddComponent<Camera>();
			uiCamera.AddComponent<UnityStandardAssets.ImageEffects.BlurOptimized>(); // the blur a popup's close switches off (LevelPanelPrefabManager.disableBlurEffect)
			new GameObject("EventSystem").AddComponent<EventSystem>();
			// Path looks roots up in s_Roots. Clearing it makes this build create fresh roots
			// rather than reuse objects from an earlier build.
			s_Roots.Clear();

			foreach (var spec in MainObjects)
			{
				var go = Path(spec[0]);
				foreach (var name in spec.Skip(1)) Add(go, name);
			}
			// Both canvases go on objects Path made or makes, and both draw through the UI camera.
			var canvas = Canvas(Path("Canvas"), uiCam);
			var topCanvas = Canvas(Path("UIManager/TopPanelCanvas"), uiCam);

			var prefabs = Holder(camera);
			// the shared hoop's backboard effects (the main scene's VfxZone holds their manager): where the score and draw
			// prefabs play, each an animation, a mesh and a "Text" mesh over its shadow
			var vfx = Path("BackboardVfx");
			// Hoop + (0, 0.6, 0.34) is (0.0087, 3.689, 18.4372): 0.6 above the rim and just in
			// front of the board, whose front face is 0.425 behind the hoop's centre.
			Child(vfx, "BackBoard_ScoreVfx", Hoop + new Vector3(0f, 0.6f, 0.34f), Vector3.one);
			Child(vfx, "DrawVfx", Hoop + new Vector3(0f, 0.6f, 0.34f), Vector3.one);
			// scoreAnimation holds ScoreVfx first, then DrawVfx.
			Set(vfx.GetComponent(Type("BackboardVfxZone")), "scoreAnimation", new[] { "ScoreVfx", "DrawVfx" }.Select(n => VfxPrefab(prefabs, n)).ToArray());
			// The four avatar prefabs go under the prefab holder before the first WireAll, so
			// their parts are wired with the rest.
			var avatars = new[] { "playerMalePrefab", "playerFemalePrefab", "playerMaleAiPrefab", "playerFemaleAiPrefab" }
				.ToDictionary(n => n, n => Avatar(prefabs, n));

			// Wires everything added so far, so the managers' fields are filled before the
			// hand-set references below.
			WireAll();

			// where shots fly (PlayerShotCalculator): the hoop's centre (0.1 above it: a ball under fixed-step gravity falls
			// about that much below its exact arc), and for a bank shot the backboard's square
			var challenge = Comp("ChallengeManager");
			// Hoop + (0, 0.1, 0) is (0.0087, 3.189, 18.0972).
			Set(challenge, "hoopShotTarget", Child(challenge.gameObject, "HoopShotTarget", Hoop + new Vector3(0f, 0.1f, 0f), Vector3.one).transform);
			// Rim + 0.12 puts the bank target 0.42 behind the hoop's centre, 0.005 in front of the
			// board's face at 0.425, and 0.3 up.
			Set(challenge, "bankShotTarget", Child(challenge.gameObject, "BankShotTarget", Hoop + new Vector3(0f, 0.3f, Rim + 0.12f), Vector3.one).transform);
			SharedHoop((GameObject)Get(Comp("EnvironmentZone"), "sharedHoopGameObject"));
			var shooter = avatars["playerMalePrefab"].GetComponent(Type("PlayerShotCalculator"));
			foreach (var ball in new[] { "shotBallPrefab", "aiShotBallPrefab" })
			{
				var b = (GameObject)Get(shooter, ball);
				// Radius 0.12 makes a ball 0.24 across, against the rim's 0.6 opening.
				b.GetComponent<SphereCollider>().radius = 0.12f; // a basketball
				b.AddComponent<AudioSource>(); // the throw sound (the rule managers' onShootBall)
				Child(b, "GoldenBallFire", Vector3.zero, Vector3.one).AddComponent<ParticleSystem>().transform.SetAsFirstSibling(); // a golden ball's fire (ShotBallVfxManager: its first child)
			}
			ShotPositions(Comp("AroundTheWorldRuleManager"));
			Set(Comp("UIZone"), "UICanvas", canvas);
			Set(Comp("UIZone"), "UICanvas_Back", topCanvas);
			Set(Comp("UIZone"), "uiCamera", uiCamera);
			Set(Comp("GameUIZone"), "canvas", canvas.transform);
			Set(Comp("GameUIZone"), "gamePanel", canvas.transform.Find("Game"));
			// Assigns a copy, so a change made through the field leaves Scenes.Courts as it is.
			Set(Comp("EnvironmentZone"), "courtArray", (string[])Courts.Clone());
			foreach (var kv in avatars) Set(Comp("TeamZone"), kv.Key, kv.Value);
			// same[2] is a manager's type name, or else a field path on the zone. If neither gives
			// an object, a child named so is made and stored at that path. The zone's field
			// same[1] then points at that object.
			foreach (var same in SameObject)
			{
				var m = Comp(same[2]);
				var go = m != null ? m.gameObject : Path(same[2].Split('.'), Comp(same[0])); // else another field of the zone
				if (go == null && Comp(same[0]) is Component z) SetPath(z, same[2].Split('.'), 0, go = Child(z.gameObject, same[2], z.transform.position, Vector3.one));
				if (go != null) SetPath(Comp(same[0]), same[1].Split('.'), 0, go);
			}
			// Adds the listed script to the object a zone's field path gives; nothing happens when
			// the path gives none.
			foreach (var on in OnFieldObject)
			{
				var go = Path(on[1].Split('.'), Comp(on[0]));
				if (go != null) Add(go, on[2]);
			}
			Set(Comp("TutorialZone"), "tutotialBallVFXPositions", new Vector3[3]); // where "make 3 baskets" lights its 3 balls
			// Applies to every component of the listed type across the loaded objects, not only
			// the first.
			foreach (var slots in DataSlots)
				foreach (var c in EngineHost.GameObjects.Select(g => g.GetComponent(Type(slots[0]))).Where(c => c != null).ToList())
					Fit(c, slots[1].Split('.'), 0, int.Parse(slots[2]), c.gameObject);
			// the 3 point contest's spots (ThreePCRuleManager.arrayOfThreePointerShotPositions, per court: its five spots, corner to
			// corner, on the three point arc 7.24 m from the hoop), five shots from each
			foreach (Transform spots in (Transform[])Get(Comp("ThreePCRuleManager"), "arrayOfThreePointerShotPositions"))
				foreach (var a in new[] { -80, -45, 0, 45, 80 })
					Child(spots.gameObject, "Spot" + a, new Vector3(7.24f * Mathf.Sin(a * Mathf.Deg2Rad), 0f, Hoop.z - 7.24f * Mathf.Cos(a * Mathf.Deg2Rad)), Vector3.one);
			// This second pass wires what the lines above added (slot objects, scripts on field
			// objects, the made SameObject children). The three point spots above: angle 45 gives
			// (5.12, 0, 12.98) and angle 0 gives (0, 0, 10.86).
			WireAll();
			foreach (var popup in PopupAnimators)
				foreach (var go in EngineHost.GameObjects.Where(g => g.GetComponent(Type(popup[0])) != null).ToList())
				{
					// An existing PopUpAnimationController or Animator is reused; the controller
					// is set to the popup one either way.
					if (go.GetComponent(Type("PopUpAnimationController")) == null) go.AddComponent(Type("PopUpAnimationController"));
					(go.GetComponent<Animator>() ?? go.AddComponent<Animator>()).runtimeAnimatorController = PopupAnimator(popup[1]);
				}
			foreach (var value in Values)
				foreach (var c in EngineHost.GameObjects.Select(g => g.GetComponent(Type(value[0]))).Where(c => c != null).ToList())
				{
					var f = c.GetType().GetField(value[1], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
					// Invariant culture, so the dot in "0.05" reads as the decimal point in any
					// locale.
					f.SetValue(c, Convert.ChangeType(value[2], f.FieldType, System.Globalization.CultureInfo.InvariantCulture));
				}
			// Last, once everything is made and wired, the StartInactive screens go off. Their
			// prefabs are left alone, since a copy keeps its source's active state and the Prefabs
			// holder already keeps them out of play.
			foreach (var go in EngineHost.GameObjects)
				foreach (var c in go.GetComponents<Component>())
					if (c != null && StartInactive.Contains(c.GetType().Name) && !IsUnder(go, "Prefabs")) go.SetActive(false);
		}

		// Objects of a zone that lie inside another of its objects (the university list inside its screen; the coach's and
		// recruiter's texts in their prompt boxes, the tutorial's swipe hint in its banner; the log-in form's and the
		// registration form's fields, alike named, each in its form's object; the FB welcome panel in its popup; a
		// home bag slot's picture and texts in each state's object, the swish bag's count in its progress bar; each zone of the type): zone, child
		// (`x.*`: every object of x, or of the array x, `*`: the zone's own, but the parent and prefabs), parent (not an object of
		// the zone: a new object named so) [, the parent's zone: the home screen's loader inside the loading screen, the daily lockers inside the stash's locker room] (parent "":
		// the zone's own object; a manager's screen moved so is shown with its parent).
		static readonly string[][] Inside =
		{
			new[] { "UniversityZone", "contentPanel", "UniversityScreen" }, new[] { "GameUIZone", "loader.*", "loadingScreen", "UIZone" },
			new[] { "FBLoginZone", "loginSuccessPanel.*", "loginSuccessPopUp" },
			new[] { "LogInZone", "quavovelLogIn.*", "quavovelLogIn" }, new[] { "LogInZone", "registeration.*", "registeration" },
			new[] { "CoachMsgZone", "recruiter.description", "recruiterPromptBox" }, new[] { "CoachMsgZone", "coach.description", "coachPromptBox" },
			new[] { "CoachMsgZone", "ftueToast.description", "ftueToast.mObj" },
			new[] { "TutorialZone", "BottomText1", "BottomBanner" }, new[] { "TutorialZone", "BottomText2", "BottomBanner" },
			new[] { "GameEndZone", "gameEndScreen", "" }, // in the game end manager's own object, which the code shows as its parent
			new[] { "SlotZone", "readySlotBag", "readySlot" }, new[] { "SlotZone", "claimSlotBag", "claimedSlot" },
			new[] { "SlotZone", "claimSlotTimer", "claimedSlot" }, new[] { "SlotZone", "claimSlotDiamond", "claimedSlot" },
			new[] { "SlotZone", "lockSlotBag", "lockSlot" }, new[] { "SlotZone", "lockSlotTimer", "lockSlot" }, new[] { "SlotZone", "lockArena", "lockSlot" },
			new[] { "SlotZone", "unlockSlotBag", "unlockSlot" }, new[] { "SlotZone", "unlockSlotTimer", "unlockSlot" }, new[] { "SlotZone", "unlockedArena", "unlockSlot" },
			new[] { "SwishBagZone", "ProgressText", "ProgressObj" }, new[] { "SwishBagZone", "FG", "ProgressObj" },
			new[] { "HomeScreenDisplayZone", "iconHolder.watchVideo", "iconHolder.mObj" }, // the home screen's watch-video icon in its icons
			// an M2G node's popup: its reward panel apart from its match panel (both have a claimBtn), its objects in the object the
			// code hides (mObj), the match's (hidden when the reward is claimed) apart from the reward's (shown then)
			new[] { "M2GMatchInfoZone", "playSpecialRewardMatch.*", "specialRewardMatch" }, new[] { "M2GMatchInfoZone", "playSpecialRewardMatch.*", "playSpecialRewardMatch.mObj" },
			new[] { "M2GMatchInfoZone", "playSpecialRewardMatch.entryFee", "playSpecialRewardMatch.matchInfoObj" }, new[] { "M2GMatchInfoZone", "playSpecialRewardMatch.bonusAmount", "playSpecialRewardMatch.matchInfoObj" },
			new[] { "M2GMatchInfoZone", "playSpecialRewardMatch.rewardCount_MatchInfo", "playSpecialRewardMatch.matchInfoObj" }, new[] { "M2GMatchInfoZone", "playSpecialRewardMatch.playBtn", "playSpecialRewardMatch.matchInfoObj" },
			new[] { "M2GMatchInfoZone", "playSpecialRewardMatch.defeatedUniv", "playSpecialRewardMatch.rewardInfoObj" }, new[] { "M2GMatchInfoZone", "playSpecialRewardMatch.claimBtn", "playSpecialRewardMatch.rewardInfoObj" },
			new[] { "M2GMatchInfoZone", "playSpecialRewardMatch.rewardCount_MatchReward", "playSpecialRewardMatch.rewardInfoObj" },
			// the M2G board's objects in the screen it shows and hides (toggleTournamentScreen), its manager's object always on
			new[] { "M2GLeaderboardZone", "*", "TournamentScreen" }, new[] { "M2GLeaderboardZone", "scrollPanel.*", "TournamentScreen" },
			new[] { "M2GLeaderboardZone", "lastWeek.*", "TournamentScreen" },
			new[] { "M2GManager", "m2gBracketManager", "m2GContent", "M2GMapZone" }, // the M2G brackets: in the map's content, shown with the map, which scrolls to their stadium
			new[] { "DailyRewardZone", "Lockers.*", "stashShopLocker", "EnvironmentZone" }, // the daily lockers: in the stash's locker room
			new[] { "HudZone", "practicePlayerInfo.*", "practicePlayerInfo.practiceHUD" }, // the practice score and name in the practice HUD
			new[] { "AchievementUIZone", "Content", "AchievementUIPanel" }, // the achievements' rows in their screen's panel
			new[] { "GameUIZone", "infoPanel.playPanel.FindTheRival", "infoPanel.mObj" }, // the find-the-rival screen in the info panel, whose screens going home hides
			new[] { "FBPWFuiZone", "friendsPanel.content", "friendsPanel.scrollViewParent" }, new[] { "FBPWFuiZone", "inboxPanel.content", "inboxPanel.scrollViewParent" },
			new[] { "FBPWFuiZone", "giftsPanel.content", "giftsPanel.scrollViewParent" }, new[] { "FBPWFuiZone", "invitePanel.content", "invitePanel.scrollViewParent" }, // each friends tab's rows in its own scroll view
		};
		// An M2G node as its prefab held it (M2GMapManager.resetM2GUINodes hides its first child and the 12 children of its second):
		// first its line to the next node (connectLine shows it again), then its stadium: the normal and special icons, the logos
		// and the active node's effects, which each state of the node sets again (M2GUnivPrefabManager.setStadiumIcon*).
		static readonly string[] NodeStadium = { "normalIcon", "specialIcon", "univLogoNormal", "univLogoNormalActive", "univLogoSpecial",
			"univLogoSpecialActive", "activeNodeVfxNormal", "activeNodeVfxSpecial" };
		// Scripts on an object that a zone's field names (the home screen's M2G button, the new-locker and open-locker-early popups): zone, field path, component.
		static readonly string[][] OnFieldObject = { new[] { "GameUIZone", "marchToGlory.mObj", "M2GButtonController" },
			new[] { "GameUIZone", "infoPanel.newLockerAvailable", "NewLockerAvailableManager" },
			new[] { "DailyRewardManager", "openLockerEarlyPopUp", "OpenLockerEarlyManager" } };
		// Objects the code shows when their moment comes and a scene keeps hidden till then (the match's quit button, shown with
		// the pause menu; the backboard bonus's claim text; the boost button, shown when the streak meter is full; the 3PC round's
		// congratulations and its continue button, shown between rounds to a player of the ended round; the home screen's icons,
		// shown as it appears, DISP_HS_ICONS; an M2G node's reward, shown when it is claimed; the stash's locker room, shown with
		// the stash; the practice HUD, shown in practice; the find-the-rival
		// screen, shown when a court is chosen): zone (each of the type), field path.
		static readonly string[][] StartHidden = { new[] { "GameUIZone", "pMPanel.quitButton" }, new[] { "GameUIZone", "infoPanel.playPanel.FindTheRival" },
			new[] { "BackboardVfxZone", "backboardBonusClaimText" },
			new[] { "HudZone", "streakMeter.boostBtn" }, new[] { "ThreePCInfoPopupZone", "roundInfoPanel.congratzContainer" },
			new[] { "ThreePCInfoPopupZone", "roundInfoPanel.continueBtn" }, new[] { "HomeScreenDisplayZone", "iconHolder.mObj" },
			new[] { "M2GMatchInfoZone", "playSpecialRewardMatch.rewardInfoObj" }, new[] { "EnvironmentZone", "stashShopLocker" },
			new[] { "HudZone", "practicePlayerInfo.practiceHUD" } };
		// Numbers set in the inspector that the code never sets: class, field, value (the home screen's fade-in: alpha a frame;
		// a currency burst: 10 images that reach the counter in 1 s).
		static readonly string[][] Values =
		{
			new[] { "HomeScreenDisplayZone", "fadingSpeed", "0.05" }, new[] { "CoachMsgZone", "fadingSpeed", "0.05" }, // the coach's backdrop too
			new[] { "EffectManager", "objCount", "10" }, new[] { "EffectManager", "timeToReachTarget", "1" },
		};
		// Buttons (and toggles, whose handler takes their value) the scene wires to a handler (persistent calls, copied with a popup
		// made from them), and tweens it wires to one at their end (NGUI's onFinished): zone, field path (through a prefab: its own
		// button, as the level-up court and title popups' claim; ending in a type name: that component of the object), component
		// (on the zone's object, else on that prefab, else the scene's), method. The bottom bar's home, stash and shop toggles: the
		// code turns them on to go there (GameUIManager.quitGame, OnCredClick_TopPanel) and reads which is on. The home screen
		// appears in the order of its events (HomeScreenMsgEvents): its icons' slide-in (DISP_HS_ICONS, the last that afterFadeIn
		// plays), at its end, raises the next, DISP_HS_PLAYBTN (showPlayButton).
		static readonly string[][] Wired =
		{
			new[] { "BottomZone", "home", "GameUIManager", "switchToHome" }, new[] { "BottomZone", "stash", "GameUIManager", "onStashBtnClick" },
			new[] { "BottomZone", "shop", "GameUIManager", "onShopBtnClick" },
			new[] { "FBPWFChallengeUIZone", "play", "FBPWFChallengeUIManager", "OnChallengeAccepted" },
			new[] { "FBPWFChallengeUIZone", "notNow", "FBPWFChallengeUIManager", "OnChallengeDeclined" },
			new[] { "FbLoginPopupController", "OkButton", "FbLoginPopupController", "OkButtonClicked" },
			new[] { "TournamentZone", "viewDivisionsBtn", "TournamentManager", "onViewAllDivisionsBtnClicked" }, // the code presses it itself
			new[] { "LevelUpZone", "ArenaUnlockPrefab.ClaimNowButton", "LevelPanelPrefabManager", "arenaClaim" },
			new[] { "LevelUpZone", "TitleUpPrefab.ClaimNowButton", "LevelPanelPrefabManager", "titleClaim" },
			new[] { "HomeScreenDisplayZone", "iconHolder.watchVideo.TweenPosition", "HomeScreenDisplayManager", "showPlayButton" },
		};
		// Toggles in one group on their zone's object, all off between screens (the bottom bar's tabs: one on at a time, the code
		// reads which; BottomZone.reset turns them all off): zone, toggles.
		static readonly string[][] Groups = { new[] { "BottomZone", "home", "stash", "shop" } };
		/// <summary>
		/// Walks fields from target. It gives null when a field is missing or its value is null; a
		/// component at the end gives its object.
		/// </summary>
		static GameObject Path(string[] path, object target)
		{
			foreach (var f in path) target = Get(target, f);
			return target as GameObject ?? (target as Component)?.gameObject;
		}

		// Arrays the code indexes with a value from the data (a league, a product, a university, a court): zone, field path,
		// as many slots as the data has (ItemsData: 5 leagues and 5 tournament types, 4 cred and 4 diamond products,
		// 3 bags and the special bags' images after them (MVP 2, free 3, swish 4, silver 5: BagManager.bagIndexFromString),
		// 16 universities; 5 courts; the special offer's 3 cards; the rewarded bags' 4 slots; the seven-day bonus's 7 days; the daily lockers' 5 bags;
		// a bag texture for each bag and pack of ItemsData, 16 at most).
		static readonly string[][] DataSlots =
		{
			new[] { "TournamentZone", "LeagueIcons", "5" }, new[] { "TournamentZone", "TournamentIcons", "5" },
			new[] { "TournamentZone", "TournamentRewardIcons", "5" },
			new[] { "ShopZone", "credsImages.BaseImages", "4" }, new[] { "ShopZone", "diamondsImages.BaseImages", "4" },
			new[] { "ShopZone", "bagsImages.BaseImages", "6" }, // BagManager.bagIndexFromString: special bags up to 5 (silver)
			new[] { "ShopZone", "scrollController.cells", "4" }, // the shop's sections its scroll goes to (ShopManager: bags 1, creds 3, diamonds 4)
			new[] { "SpecialShopCardZone", "specialCards", "3" },
			new[] { "SlotRewardedBagManager", "slots", "4" }, new[] { "SevenDayRetentionZone", "sevenDayObjects", "7" },
			new[] { "DailyRewardZone", "Lockers", "5" },
			new[] { "ShopCardZone", "BagTextures", "16" }, new[] { "ShopCardZone", "PackTextures", "16" },
			new[] { "M2GMapZone", "allNodesArray", "16" },
			new[] { "ThreePCRuleManager", "arrayOfThreePointerShotPositions", "5" },
			new[] { "DependentObjects", "Dependencies", "1" }, // the object that goes with it (the home top bar's, the result background's)
		};
		/// <summary>
		/// Grows the array or List&lt;T&gt; at path on target to at least count slots. Each empty
		/// slot gets a new object under owner, and every element gets what the code reads off it.
		/// </summary>
		static void Fit(object target, string[] path, int at, int count, GameObject owner)
		{
			var f = target?.GetType().GetField(path[at], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (f == null) { Console.Error.WriteLine("scene: no field " + string.Join(".", path)); return; }
			// A field on the way: recurse into its value, then store it back, so a struct on the
			// path keeps the change.
			if (at < path.Length - 1)
			{
				object inner = f.GetValue(target);
				Fit(inner, path, at + 1, count, owner);
				f.SetValue(target, inner);
				return;
			}
			// For a List<T>, the first count entries are made, or replaced when null or destroyed.
			// Entries past count stay.
			if (f.FieldType.IsGenericType && f.GetValue(target) is System.Collections.IList list) // a List<T>: its first slots
			{
				for (int i = 0; i < count; i++)
					if (i >= list.Count) list.Add(SlotObject(f.FieldType.GetGenericArguments()[0], f.Name + i, owner));
					else if (list[i] as Object == null) list[i] = SlotObject(f.FieldType.GetGenericArguments()[0], f.Name + i, owner);
				foreach (var e in list) Dress(e is Component lc ? lc.gameObject : e as GameObject, ("elem", f));
				return;
			}
			var had = f.GetValue(target) as Array;
			var et = f.FieldType.GetElementType();
			// Never shrinks: count 5 on a 7-long array keeps 7, with the earlier elements copied
			// over.
			var arr = Array.CreateInstance(et, Math.Max(count, had?.Length ?? 0));
			had?.CopyTo(arr, 0);
			for (int i = 0; i < arr.Length; i++)
				if (arr.GetValue(i) as Object == null) arr.SetValue(SlotObject(et, f.Name + i, owner), i);
			f.SetValue(target, arr);
			foreach (var e in arr) Dress(e is Component ec ? ec.gameObject : e as GameObject, ("elem", f));
		}

		// Slots the code fills at run time must start empty (a scene leaves them unset; the filler would not).
		static readonly string[] RuntimeSlots = { "userAvatar", "aiAvatar", "userZone", "aiZone" };
		/// <summary>
		/// Runs once the main scene is built and loaded, before any Start. It clears what must
		/// start empty, hides what a scene keeps hidden, moves objects into the parents the code
		/// expects, and wires buttons and groups.
		/// </summary>
		static void AfterMainBuilt()
		{
			var team = Comp("TeamZone");
			// Wire also skips RuntimeSlots. A filled slot has its object destroyed (a prefab is
			// kept), and the field is set to null.
			foreach (var f in RuntimeSlots)
			{
				var v = Get(team, f) as Object;
				var go = v is Component k ? k.gameObject : v as GameObject;
				if (go != null && !IsUnder(go, "Prefabs")) Object.DestroyImmediate(go);
				Set(team, f, null);
			}
			// fields the code sets to a copy it makes (`toastPopUp = Instantiate(mZone.Toast)`) start empty
			ScanCode();
			// A field the code sets from an Instantiate keeps no value. Its object is destroyed
			// only when it was made for that field (named after the field and a direct child of
			// the component's object), so a shared object stays. Prefabs keep theirs.
			foreach (var go in EngineHost.GameObjects)
				foreach (var c in go.GetComponents<MonoBehaviour>())
					for (var t = c?.GetType(); t != null && t.Assembly == Game && !IsUnder(go, "Prefabs"); t = t.BaseType)
						foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						{
							if (!s_CopyOf.TryGetValue(f, out var srcs) || !srcs.Any(x => x.Copy) || !(f.GetValue(c) is Object v) || v == null) continue;
							var placed = v as GameObject ?? (v as Component)?.gameObject;
							if (placed != null && placed.name == f.Name && placed.transform.parent == c.transform) Object.DestroyImmediate(placed);
							f.SetValue(c, null);
						}
			// popups (and empty panels and screens) made for fields start hidden, as a scene keeps them until shown
			var main = SceneManager.GetSceneByName(Main);
			// These are the objects in fields the code instantiates into, or uses as a parent.
			// They stay on even when named like an empty panel.
			var holders = new HashSet<GameObject>();
			foreach (var go in EngineHost.GameObjects)
				foreach (var c in go.GetComponents<MonoBehaviour>())
					for (var t = c?.GetType(); t != null && t.Assembly == Game; t = t.BaseType)
						foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
							if (s_Holders.Contains(f) && f.GetValue(c) is Object v && (v as GameObject ?? (v as Component)?.gameObject) is GameObject h) holders.Add(h);
			foreach (var go in EngineHost.GameObjects)
			{
				if (holders.Contains(go)) continue; // a list's content holder: empty until the code fills it
				string n = go.name.ToLowerInvariant();
				// Empty means no children and no game script. The name test is on lower case, so
				// LevelUpPopUp and InfoPanel both match.
				bool empty = go.transform.childCount == 0 && go.GetComponents<MonoBehaviour>().All(c => c.GetType().Assembly != Game);
				// Applies only to the main scene's non-root objects outside Prefabs. A popup is
				// hidden whether or not it has content; a panel or screen only when empty.
				if (go.scene == main && go.transform.parent != null && !IsUnder(go, "Prefabs") && (n.EndsWith("popup") || (empty && (n.EndsWith("panel") || n.EndsWith("screen")))))
					go.SetActive(false);
			}
			foreach (var inside in Inside)
				foreach (var zone in EngineHost.GameObjects.ToList().Select(g => g.GetComponent(Type(inside[0]))).Where(z => z != null))
			{
				// The parent is the zone's own object when the entry's parent is blank. Otherwise
				// it is the field path from the zone (or from the zone named fourth), and failing
				// that, a new child named with the whole path.
				var into = inside[2].Length == 0 ? zone.gameObject : Path(inside[2].Split('.'), inside.Length > 3 ? Comp(inside[3]) : zone) ?? Child(zone.gameObject, inside[2], zone.transform.position, Vector3.one);
				var from = inside[1].Split('.');
				// Every step of the child path but the last, walked from the zone.
				object of = from.Take(from.Length - 1).Aggregate((object)zone, Get);
				// * takes every element of an array, or every public field of any other value;
				// otherwise just the one named field.
				var objects = from[from.Length - 1] != "*" ? new[] { Get(of, from[from.Length - 1]) } : of is Array many ? many.Cast<object>() : of?.GetType().GetFields().Select(f => f.GetValue(of));
				foreach (var go in (objects ?? new object[0]).Select(o => o as GameObject ?? (o as Component)?.gameObject)
					.Where(o => o != null && o != into && (!IsUnder(o, "Prefabs") || IsUnder(zone.gameObject, "Prefabs")))) // not the parent itself, nor a prefab
				{
					go.transform.SetParent(into.transform, false);
					// The manager screens BuildMain hid are shown again here, now that their
					// parent shows and hides them.
					if (go.GetComponents<MonoBehaviour>().Any(c => StartInactive.Contains(c.GetType().Name))) go.SetActive(true); // a manager's screen: shown with its parent
				}
			}
			foreach (var node in EngineHost.GameObjects.Select(g => g.GetComponent(Type("M2GUnivPrefabZone"))).Where(z => z != null).ToList())
			{
				// Each node's stadium groups its state objects and becomes the second child, with
				// lineSystem put first, as resetM2GUINodes reads them.
				var stadium = Child(node.gameObject, "stadium", node.transform.position, Vector3.one);
				foreach (var o in NodeStadium.Select(f => Get(node, f)).SelectMany(v => v is Array many ? many.Cast<object>() : new[] { v }))
					(o as GameObject ?? ((Component)o).gameObject).transform.SetParent(stadium.transform, false);
				((Transform)Get(node, "lineSystem")).SetSiblingIndex(0);
				stadium.transform.SetSiblingIndex(1);
			}
			// the achievements' rows scroll in the screen's own object, the view that AchievementUIManager.OnDisable reads as the screen hides
			var achievements = Comp("AchievementUIZone");
			achievements.gameObject.AddComponent<UnityEngine.UI.ScrollRect>().content = ((GameObject)Get(achievements, "Content")).GetComponent<RectTransform>();
			// Runs after Inside, so a listed screen that Inside showed again (the find-the-rival
			// screen) ends up hidden.
			foreach (var h in StartHidden)
				foreach (var zone in EngineHost.GameObjects.Select(g => g.GetComponent(Type(h[0]))).Where(z => z != null).ToList()) Path(h[1].Split('.'), zone)?.SetActive(false);
			foreach (var w in Wired)
				foreach (var zone in EngineHost.GameObjects.Select(g => g.GetComponent(Type(w[0]))).Where(c => c != null).ToList())
				{
					GameObject prefab = null;
					// Walks the field path. When a step finds no field and the value so far is a
					// GameObject, that object is taken as the prefab, and the step looks on its
					// components: first one whose type name is the step, else a field of that
					// name.
					var b = w[1].Split('.').Aggregate((object)zone, (o, f) => Get(o, f) ?? ((prefab = o as GameObject)?.GetComponents<Component>().Select(c => c.GetType().Name == f ? c : Get(c, f)).FirstOrDefault(v => v != null)));
					// A GameObject without a Button gets one added, so its press can be wired.
					var button = b as UnityEngine.UI.Button ?? (b is GameObject go ? go.GetComponent<UnityEngine.UI.Button>() ?? go.AddComponent<UnityEngine.UI.Button>() : null);
					var tween = b as UITweener;
					if (tween != null) tween.enabled = false; // it plays when its code plays it
					var calls = tween != null ? tween.onFinished : b is UnityEngine.UI.Toggle toggle ? toggle.onValueChanged : (UnityEngine.Events.UnityEventBase)button?.onClick;
					// The handler's component is the one on the zone's object, else on the prefab,
					// else the scene's first. The listener is persistent, so a popup copied from a
					// prefab takes the call along.
					calls?.AddPersistentListener(zone.GetComponent(Type(w[2])) ?? prefab?.GetComponent(Type(w[2])) ?? Comp(w[2]), w[3]);
				}
			foreach (var g in Groups)
				foreach (var zone in EngineHost.GameObjects.Select(o => o.GetComponent(Type(g[0]))).Where(c => c != null).ToList())
				{
					var group = zone.gameObject.AddComponent<UnityEngine.UI.ToggleGroup>();
					// All-off must be allowed, because BottomZone.reset turns every toggle off.
					group.allowSwitchOff = true;
					foreach (var toggle in g.Skip(1)) ((UnityEngine.UI.Toggle)Get(zone, toggle)).group = group;
				}
			// an input field shows what is typed in the Text on its object (the university search reads it there)
			foreach (var go in EngineHost.GameObjects)
				if (go.GetComponent<UnityEngine.UI.InputField>() is UnityEngine.UI.InputField input && Get(input, "m_TextComponent") == null)
					Set(input, "m_TextComponent", go.GetComponent<UnityEngine.UI.Text>());
			// renderers are drawn with a material
			foreach (var go in EngineHost.GameObjects)
				foreach (Renderer r in go.GetComponents(typeof(Renderer)))
					if (r.sharedMaterial == null) r.sharedMaterial = new Material(Shader.Find("Standard")) { name = go.name };
		}


		// ---- a court scene: the court's scripts and its floor (the hoop is the main scene's, SharedHoop) ----
		static readonly Vector3 Hoop = new Vector3(0.0087f, 3.089f, 18.0972f); // GameConstants.HOOP_POSITION
		// The rim's radius: wide enough for the ball (0.12) on the code's perfect shot (PlayerShotCalculator: 0.045 s a metre
		// + 0.7 s to the hoop shot target, so it comes in at about 30 degrees) to pass clean.
		const float Rim = 0.3f;
		static void BuildCourt()
		{
			// One root per court scene holds its floor bonus tile and its ground; the hoop belongs
			// to the main scene.
			var court = new GameObject("Court");
			foreach (var n in new[] { "SceneLoadedEvent", "ArenaUniversityHandler", "FloorBonusManager", "FloorBonusZone" }) Add(court, n);

			// Scale 2 x 0.1 x 2 on the default unit box gives a 2 m tile over x -1 to 1 and z 11
			// to 13, under the second around-the-world spot at (0, 0, 11.997).
			var floor = Child(court, "FloorBonus", new Vector3(0f, 0.01f, 12f), new Vector3(2f, 0.1f, 2f));
			floor.AddComponent<BoxCollider>().isTrigger = true;
			floor.AddComponent<MeshRenderer>().sharedMaterial = new Material(Shader.Find("Standard"));
			Add(floor, "FloorBonusTriggerManager");

			// Centre y -0.5 with height 1 puts the top at y 0. It spans x -15 to 15 and z -1 to
			// 29, with the hoop's z of 18.1 inside.
			Box(court, "Ground", "Collider-Ground", new Vector3(0f, -0.5f, 14f), new Vector3(30f, 1f, 30f), false);

			WireAll();
		}

		// ---- building blocks ----
		static readonly List<Component> s_Built = new List<Component>();
		static readonly List<Transform> s_Roots = new List<Transform>();
		static GameObject s_Prefabs;

		static Canvas Canvas(GameObject go, Camera cam)
		{
			var c = go.AddComponent<Canvas>();
			c.worldCamera = cam;
			return c;
		}

		// GameObject at a path of names ("Canvas/Game"), made as needed.
		static GameObject Path(string path)
		{
			GameObject go = null;
			foreach (var part in path.Split('/'))
			{
				// A root is looked up only among the roots this code made, and only while it still
				// has no parent. Below the root, children are looked up by name.
				var t = go == null ? s_Roots.Find(r => r != null && r.name == part && r.parent == null) : go.transform.Find(part);
				var next = t != null ? t.gameObject : new GameObject(part);
				if (t == null && go != null) next.transform.SetParent(go.transform, false);
				if (t == null && go == null) s_Roots.Add(next.transform);
				go = next;
			}
			return go;
		}

		/// <summary>
		/// The world position is set after the parent, so the parent's place does not shift it; the
		/// scale is local.
		/// </summary>
		static GameObject Child(GameObject parent, string name, Vector3 position, Vector3 scale)
		{
			var go = new GameObject(name);
			go.transform.SetParent(parent.transform, false);
			go.transform.position = position;
			go.transform.localScale = scale;
			return go;
		}

		/// <summary>
		/// The object keeps scale 1, so the collider's size is in the parent's units.
		/// </summary>
		static void Box(GameObject parent, string name, string tag, Vector3 center, Vector3 size, bool trigger)
		{
			var go = Child(parent, name, center, Vector3.one);
			go.tag = tag;
			var box = go.AddComponent<BoxCollider>();
			box.size = size;
			box.isTrigger = trigger;
		}

		// An avatar prefab: its parts on the avatar's object; children as the code indexes them (1 the ball, 3 the body
		// whose materials the gear code retextures by name).
		static GameObject Avatar(GameObject holder, string name)
		{
			var go = new GameObject(name);
			go.transform.SetParent(holder.transform, false);
			foreach (var p in AvatarParts) Add(go, p);
			// The order is the index: Ball is child 1 and Body is child 3.
			var parts = new[] { "Armature", "Ball", "Eyes", "Body", "EyesBottom" }.Select(n => Child(go, n, Vector3.zero, Vector3.one)).ToArray();
			parts[1].AddComponent<MeshRenderer>();
			var zone = go.GetComponent(Type("PlayerAvatarZone"));
			Set(zone, "myEyes", parts[2].AddComponent<SkinnedMeshRenderer>());
			Set(zone, "myRenderer", parts[3].AddComponent<SkinnedMeshRenderer>());
			Set(zone, "myEyesBottomForFemale", parts[4].AddComponent<SkinnedMeshRenderer>());
			parts[3].GetComponent<Renderer>().sharedMaterials = new[] { "Body", "Top", "Shorts", "shoes" }.Select(n => new Material(Shader.Find("Standard")) { name = n }).ToArray();
			go.GetComponent<Animator>().runtimeAnimatorController = PlayerAnimator();
			// the body the court's floor bonus spot feels (FloorBonusTriggerManager: a "Player" collider with its shot calculator)
			go.tag = "Player";
			// Runs from the feet at 0 to the top at 2 m, 0.6 square.
			var body = go.AddComponent<BoxCollider>();
			body.center = new Vector3(0f, 1f, 0f);
			body.size = new Vector3(0.6f, 2f, 0.6f);
			// The kinematic Rigidbody lets the trigger tile report this collider while the code
			// moves the avatar.
			go.AddComponent<Rigidbody>().isKinematic = true;
			// where the shot leaves the hands (a jump shot's release, above the head)
			Set(go.GetComponent(Type("PlayerShotCalculator")), "startPositionTransform", Child(go, "BallRelease", new Vector3(0f, 2.5f, 0.3f), Vector3.one).transform);
			// the camera's spots behind the avatar with their field of view, as the rule managers index them (player 1, player 2,
			// practice; each close to far)
			var cams = Child(go, "CameraPositions", Vector3.zero, Vector3.one);
			// Spot n of each side sits at n 0 (0, 2, -3), n 1 (0, 3, -5) and n 2 (0, 4, -7); all
			// three sides are alike.
			for (int side = 0; side < 3; side++)
			{
				var set = Child(cams, "Side" + side, Vector3.zero, Vector3.one);
				for (int n = 0; n < 3; n++) Add(Child(set, "Spot" + n, new Vector3(0f, 2f + n, -3f - 2f * n), Vector3.one), "FieldOfView");
			}
			return go;
		}

		// "Around the world" (AroundTheWorldRuleManager.arrayOfShotPositionArrays): per court, three rounds (GameManager.shotPositionIndex)
		// of five spots, the children of their round, on an arc 6.1 m from the hoop (angles in degrees); the second spot of each
		// round is the court's floor bonus tile (0, 0, 12).
		static readonly int[][] Rounds = { new[] { 30, 0, -30, 60, -60 }, new[] { -30, 0, 30, -60, 60 }, new[] { -30, 0, 60, 30, -60 } };
		/// <summary>
		/// One entry per court, each with three rounds of transforms under the rule manager's
		/// object, named ShotPositions&lt;court&gt;_&lt;round&gt;.
		/// </summary>
		static void ShotPositions(Component rules)
		{
			var field = rules.GetType().GetField("arrayOfShotPositionArrays");
			var courts = Array.CreateInstance(field.FieldType.GetElementType(), Courts.Length);
			for (int c = 0; c < Courts.Length; c++)
			{
				// The element is filled while boxed and stored afterwards, so a struct element
				// gets its rounds too.
				var court = Activator.CreateInstance(courts.GetType().GetElementType());
				Set(court, "arrayOfShotPositions", Rounds.Select((spots, r) =>
				{
					var round = Child(rules.gameObject, "ShotPositions" + c + "_" + r, Vector3.zero, Vector3.one);
					// Angle 30 gives (3.05, 0, 12.814), angle 60 gives (5.283, 0, 15.047), and
					// angle 0 gives (0, 0, 11.997), the floor tile at z 12.
					foreach (var a in spots)
						Child(round, "Spot" + a, new Vector3(6.1f * Mathf.Sin(a * Mathf.Deg2Rad), 0f, Hoop.z - 6.1f * Mathf.Cos(a * Mathf.Deg2Rad)), Vector3.one);
					return round.transform;
				}).ToArray());
				courts.SetValue(court, c);
			}
			field.SetValue(rules, courts);
		}

		// The hoop every court shares (EnvironmentZone.sharedHoopGameObject, which the code shows for play even where the court
		// stays hidden, as practice on the court already loaded): its first child the hoop's physics (the rim-impact animator),
		// whose first child the net (the cloth the pause menu stills; tagged Net, where shots hang their colliders); the board's,
		// rim's and net's colliders tagged as ShotBallController reads them.
		static void SharedHoop(GameObject hoop)
		{
			// Placed first: every part below gets a world position, and moving the hoop afterwards
			// would carry them off.
			hoop.transform.position = Hoop;
			// An existing first child is taken as the physics object.
			var physics = hoop.transform.childCount > 0 ? hoop.transform.GetChild(0).gameObject : Child(hoop, "HoopPhysics", Hoop, Vector3.one);
			if (physics.GetComponent<Animator>() == null) physics.AddComponent<Animator>();
			var net = Child(physics, "Net", Hoop + new Vector3(0f, -0.25f, 0f), Vector3.one);
			net.transform.SetAsFirstSibling();
			net.tag = "Net";
			// Four empty collider pairs: the slots that shots fill.
			net.AddComponent<Cloth>().sphereColliders = new ClothSphereColliderPair[4];
			net.AddComponent(Type("NetColliderController"));

			const float r = Rim, t = 0.02f;
			// The board's centre is 0.35 above the rim and r + 0.15 = 0.45 behind the hoop's
			// centre; it is 1.8 by 1.05 and 0.05 thick.
			Box(hoop, "Backboard", "Collider-Backboard", Hoop + new Vector3(0f, 0.35f, r + 0.15f), new Vector3(1.8f, 1.05f, 0.05f), false);
			// the board takes most of a shot's pace (and its friction the sideways pace), so a bank shot (PlayerShotCalculator aims
			// long, past the board) drops into the hoop
			hoop.transform.Find("Backboard").GetComponent<Collider>().material = new PhysicMaterial("Backboard") { bounciness = 0.3f, dynamicFriction = 0.6f };
			// Four thin bars, 0.6 long, at ±0.3 form a square rim.
			Box(hoop, "RimLeft", "Collider-Rim", Hoop + new Vector3(-r, 0f, 0f), new Vector3(t, t, 2 * r), false);
			Box(hoop, "RimRight", "Collider-Rim", Hoop + new Vector3(r, 0f, 0f), new Vector3(t, t, 2 * r), false);
			Box(hoop, "RimFront", "Collider-Rim", Hoop + new Vector3(0f, 0f, -r), new Vector3(2 * r, t, t), false);
			Box(hoop, "RimBack", "Collider-Rim", Hoop + new Vector3(0f, 0f, r), new Vector3(2 * r, t, t), false);
			// Three triggers inside the rim, each 0.58 wide (2r - t), sit 0.05, 0.25 and 0.45
			// below it. A ball dropping through meets top, slower and bottom in that order.
			Box(hoop, "NetTop", "Collider-NetTop", Hoop + new Vector3(0f, -0.05f, 0f), new Vector3(2 * r - t, 0.06f, 2 * r - t), true);
			Box(hoop, "NetSlower", "Collider-NetSlower", Hoop + new Vector3(0f, -0.25f, 0f), new Vector3(2 * r - t, 0.1f, 2 * r - t), true);
			Box(hoop, "NetBottom", "Collider-NetBottom", Hoop + new Vector3(0f, -0.45f, 0f), new Vector3(2 * r - t, 0.06f, 2 * r - t), true);
		}

		// The avatar's animator controller: what its clips held. Locomotion (first: the default state) is a blend tree over
		// velocityX/velocityZ whose root motion is a metre a second per unit, with a dribble bounce (playBallBounce) every
		// half second; each trigger (HashId) enters its clip: the jump shot releases the ball (instantiateBallSetVelocityToScore)
		// on its way up. State, trigger, length (s), event function, event time (s).
		static readonly object[][] PlayerStates =
		{
			new object[] { "Shoot", "shootButtonDown", 1.2f, "instantiateBallSetVelocityToScore", 0.45f },
			new object[] { "Celebration", "celebration", 2.5f }, new object[] { "CelebrationTutorial", "celebrationTutorial", 2.5f },
			new object[] { "Disappointment", "disappointment", 2.5f }, new object[] { "BackToUI", "backtoUI", 1f },
			new object[] { "StartGame", "startGame", 1f }, new object[] { "Versus", "versusMode", 1f },
		};
		static RuntimeAnimatorController PlayerAnimator()
		{
			var controller = new RuntimeAnimatorController { name = "PlayerAnimator" };
			// A 0.5 s loop with the bounce at 0.25 s: one bounce per loop.
			var run = new AnimationClip { name = "Locomotion", length = 0.5f, wrapMode = WrapMode.Loop, averageSpeed = new Vector3(1f, 0f, 1f) };
			run.AddEvent(new AnimationEvent { functionName = "playBallBounce", time = 0.25f });
			// Added first, so it is the default state.
			controller.AddState("Locomotion", run, null, "velocityX", "velocityZ");
			foreach (var st in PlayerStates)
			{
				var clip = new AnimationClip { name = (string)st[0], length = (float)st[2] };
				// Only Shoot has an event: the ball leaves 0.45 s into its 1.2 s.
				if (st.Length > 3) clip.AddEvent(new AnimationEvent { functionName = (string)st[3], time = (float)st[4] });
				controller.AddState((string)st[0], clip, (string)st[1]);
			}
			return controller;
		}

		// Popups their code closes through their Animator (the trigger DestroyPopupAnimation; the toast's bool exit, taken as a
		// trigger: nothing reads it back): script on the popup, parameter. The prefab's clip for it ends with its event to the
		// popup's PopUpAnimationController.destroyGameObject (that script's handlers are clip events: nothing in the code calls them).
		static readonly string[][] PopupAnimators =
		{
			new[] { "CheckNetworkManager", "DestroyPopupAnimation" }, new[] { "PromoPopUpManager", "DestroyPopupAnimation" },
			new[] { "LevelPanelPrefabManager", "DestroyPopupAnimation" }, new[] { "ToastZone", "exit" },
		};
		static RuntimeAnimatorController PopupAnimator(string close)
		{
			var controller = new RuntimeAnimatorController { name = "PopupAnimator" };
			// Shown loops as the default. Close, entered by the popup's parameter, calls
			// destroyGameObject at its end, 0.25 s in.
			controller.AddState("Shown", new AnimationClip { name = "Shown", length = 1f, wrapMode = WrapMode.Loop });
			var clip = new AnimationClip { name = "Close", length = 0.25f };
			clip.AddEvent(new AnimationEvent { functionName = "destroyGameObject", time = clip.length });
			controller.AddState("Close", clip, close);
			return controller;
		}

		/// <summary>
		/// A backboard effect prefab under the holder, with its zone, an Animation, a mesh, and a
		/// Text child that has a Shadow child.
		/// </summary>
		static Transform VfxPrefab(GameObject holder, string name)
		{
			var go = Child(holder, name, Vector3.zero, Vector3.one);
			Add(go, "BackBoardZone");
			go.AddComponent<Animation>();
			go.AddComponent<MeshRenderer>().sharedMaterial = new Material(Shader.Find("Standard"));
			var text = Child(go, "Text", Vector3.zero, Vector3.one);
			text.AddComponent<TextMesh>();
			Child(text, "Shadow", Vector3.zero, Vector3.one).AddComponent<TextMesh>();
			return go.transform;
		}

		// Resources.Load(name), typed or not, gives a prefab carrying these components (types of the game or the engine).
		static void ResourcePrefab(string name, string[] components)
		{
			// An untyped Resources.Load of this name then gives a GameObject.
			EngineHost.ResourceTypes[name] = typeof(GameObject);
			// Both load forms get the components; when they return the same object, the second
			// finds them already there.
			foreach (var go in new[] { Resources.Load(name) as GameObject, Resources.Load<GameObject>(name) })
				foreach (var n in components)
				{
					// A game type is tried first, then a component of that simple name in any
					// other loaded assembly. An assembly that only partly loads still gives the
					// types that did load.
					var t = Type(n) ?? AppDomain.CurrentDomain.GetAssemblies().Where(a => a != Game && !a.IsDynamic).SelectMany(a => { try { return a.GetTypes(); } catch (ReflectionTypeLoadException e) { return e.Types.Where(x => x != null).ToArray(); } })
						.FirstOrDefault(x => x.Name == n && typeof(Component).IsAssignableFrom(x)); // the engine's or an SDK stand-in's
					if (t == null) { Console.Error.WriteLine("scene: no component class " + n + "; prefab " + name + " left without it"); continue; }
					var c = go.GetComponent(t) ?? go.AddComponent(t);
					// Public GameObject fields still null get the resource named name/field.
					foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public))
						if (f.FieldType == typeof(GameObject) && f.GetValue(c) == null) f.SetValue(c, Resources.Load<GameObject>(name + "/" + f.Name));
				}
		}

		/// <summary>
		/// Matched by simple name in the game assembly, concrete and non-generic. Among several,
		/// components are preferred, and then the first is taken. Null when none match.
		/// </summary>
		public static Type Type(string name)
		{
			var found = Game.GetTypes().Where(t => t.Name == name && !t.IsAbstract && !t.IsGenericTypeDefinition).ToList();
			if (found.Count > 1) found = found.Where(t => typeof(Component).IsAssignableFrom(t)).ToList();
			return found.FirstOrDefault();
		}

		/// <summary>
		/// Reuses the component when the object already has one; either way it is queued in s_Built
		/// for the next WireAll. An unknown name is only reported.
		/// </summary>
		static Component Add(GameObject go, string typeName)
		{
			var t = Type(typeName);
			if (t == null || !typeof(Component).IsAssignableFrom(t))
			{
				Console.Error.WriteLine("scene: no component class " + typeName + " in the game; skipped");
				return null;
			}
			var c = go.GetComponent(t) ?? go.AddComponent(t);
			if (c != null) s_Built.Add(c);
			return c;
		}

		// The first component of that type name made by this scene code (or the filler) in the loaded scenes.
		public static Component Comp(string typeName)
		{
			var t = Type(typeName);
			if (t == null) return null;
			// The first hit in EngineHost.GameObjects' order; objects under Prefabs count too.
			// Null when the type is unknown or found nowhere.
			foreach (var go in EngineHost.GameObjects)
			{
				var c = go.GetComponent(t);
				if (c != null) return c;
			}
			return null;
		}

		// Each manager's zone on its own object (the `mZone` getters read GetComponent<XZone>()), and each unset field of a
		// game component type pointed at the same object's, else the scene's, else a new child's component (with its zone).
		static void WireAll()
		{
			var done = new HashSet<Component>();
			// the home screen's manager first: the screens it holds become its children (hidden with it until home)
			var first = s_Built.Where(c => c != null && c.GetType().Name == "GameUIManager").ToList();
			s_Built.RemoveAll(first.Contains);
			s_Built.InsertRange(0, first);
			// Iterates by index because Wire appends to s_Built while this runs; what it appends
			// is wired in the same call. done keeps any component from being wired twice.
			for (int i = 0; i < s_Built.Count; i++)
				if (s_Built[i] != null && done.Add(s_Built[i])) Wire(s_Built[i], s_Built[i].gameObject, 0);
			// Emptied so the next call wires only what is added afterwards.
			s_Built.Clear();
		}

		/// <summary>
		/// Adds a zone that one of the type's getters returns, when the type keeps that zone in a
		/// private field and the object has none yet. The new zone is queued to be wired.
		/// </summary>
		static void AddZones(Component c)
		{
			for (var t = c.GetType(); t != null && t.Assembly == Game; t = t.BaseType)
				foreach (var p in t.GetProperties(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (p.PropertyType.Name.EndsWith("Zone") && p.PropertyType.Assembly == Game && typeof(Component).IsAssignableFrom(p.PropertyType)
						&& !p.PropertyType.IsAbstract && p.GetMethod != null && c.GetComponent(p.PropertyType) == null
						&& t.GetFields(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).Any(f => f.FieldType == p.PropertyType))
						s_Built.Add(c.gameObject.AddComponent(p.PropertyType));
		}

		// Engine components a script reads off its own object (`GetComponent<Animator>()`, `gameObject.GetComponent<Image>()`,
		// `transform.GetComponent<Animator>()`, also from its coroutines and lambdas): the scene had them on that object.
		static readonly Dictionary<Type, List<Type>> s_SelfNeeds = new Dictionary<Type, List<Type>>();
		/// <summary>
		/// Finds the engine components, and game widgets, that the type's code reads off its own
		/// object. Each type is scanned once and cached, with its base types and nested private
		/// types (its coroutines and lambdas) included.
		/// </summary>
		static List<Type> SelfNeeds(Type type)
		{
			if (s_SelfNeeds.TryGetValue(type, out var list)) return list;
			list = new List<Type>();
			var types = new List<Type>();
			for (var t = type; t != null && t.Assembly == Game; t = t.BaseType) { types.Add(t); types.AddRange(t.GetNestedTypes(BindingFlags.NonPublic)); }
			foreach (var t in types)
				foreach (var m in t.GetMethods(BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					byte[] il;
					try { il = m.GetMethodBody()?.GetILAsByteArray(); } catch (Exception) { continue; }
					if (il == null) continue;
					// Every byte matching the ldarg.0 opcode starts an attempt. Each optional step
					// that matches moves j past an opcode and its 4-byte token.
					for (int i = 0; i + 5 < il.Length; i++)
					{
						// ldarg.0 [ldfld <>4__this] [call get_gameObject | get_transform] call(virt) GetComponent<T>
						if (il[i] != 0x02) continue;
						int j = i + 1;
						if (il[j] == 0x7B && j + 5 < il.Length && (Member(m, il, j + 1) as FieldInfo)?.Name.EndsWith("__this") == true) j += 5;
						if ((il[j] == 0x28 || il[j] == 0x6F) && j + 10 < il.Length && (Member(m, il, j + 1) as MethodInfo)?.Name is "get_gameObject" or "get_transform") j += 5;
						if ((il[j] == 0x28 || il[j] == 0x6F) && j + 10 < il.Length && Member(m, il, j + 1) is MethodInfo own && own.Name == "GetComponent"
							&& own.IsGenericMethod && own.GetGenericArguments()[0] == typeof(Transform)) j += 5; // GetComponent<Transform>().GetComponent<T>()
						// What follows must be a call. The bounds checks keep the token read
						// inside the array.
						if (j + 4 >= il.Length || (il[j] != 0x28 && il[j] != 0x6F)) continue;
						if (Member(m, il, j + 1) is MethodInfo gc && gc.Name == "GetComponent" && gc.IsGenericMethod)
						{
							var want = gc.GetGenericArguments()[0];
							// Transform is left out because every object has one, and an abstract
							// type cannot be added.
							if ((want.Assembly == typeof(Object).Assembly || (want.Assembly == Game && Widget(want))) && typeof(Component).IsAssignableFrom(want) && !want.IsAbstract
								&& !typeof(Transform).IsAssignableFrom(want) && !list.Contains(want)) list.Add(want);
						}
					}
				}
			return s_SelfNeeds[type] = list;
		}

		// What the game's code reads off scene objects, found once over its IL:
		// - slot counts: an array field gets as many slots as its constant indexes reach (`mZone.buttonType[1]`: two);
		// - field needs: `field.GetComponent<T>()` (also `field.gameObject.GetComponent<T>()`) means the object in that
		//   field carries a T (`playPanel.ArenaSelection.GetComponent<ArenaBgController>()`).
		static Dictionary<FieldInfo, int> s_Slots;
		static Dictionary<FieldInfo, List<Type>> s_Needs;
		static HashSet<FieldInfo> s_Templates; // fields the code Instantiates: prefabs, kept out of the live scene
		static Dictionary<FieldInfo, int> s_Children; // `field.transform.GetChild(n)`: the object has n + 1 children
		static readonly Dictionary<(FieldInfo, int), List<Type>> s_ChildNeeds = new Dictionary<(FieldInfo, int), List<Type>>(); // what child n carries
		static HashSet<FieldInfo> s_OwnParent; // `field.transform.parent` is used (shown, hidden, moved): the object sits in its own holder
		/// <summary>
		/// Built once over every method of the game assembly: slot counts, needed components, the
		/// fields it instantiates, child counts, and the fields whose parent is used. A second call
		/// returns at once. Every reader (Slots, Needs, Wants, IsTemplate, Children) calls this
		/// first.
		/// </summary>
		static void ScanCode()
		{
			if (s_Slots != null) return;
			s_Slots = new Dictionary<FieldInfo, int>();
			s_Needs = new Dictionary<FieldInfo, List<Type>>();
			s_Templates = new HashSet<FieldInfo>();
			s_OwnParent = new HashSet<FieldInfo>();
			s_Children = new Dictionary<FieldInfo, int>();
			foreach (var t in Game.GetTypes())
				foreach (var m in t.GetMethods(BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					byte[] il;
					try { il = m.GetMethodBody()?.GetILAsByteArray(); } catch (Exception) { continue; }
					if (il == null) continue;
					// The first pass finds field reads by byte pattern. The i + 7 bound keeps the
					// field's token, and the token of the call after it, inside the array.
					for (int i = 0; i + 7 < il.Length; i++)
					{
						if (il[i] != 0x7B) continue; // ldfld
						// j is the byte right after the field read and its 4-byte token.
						int j = i + 5, n;
						byte op = il[j];
						// A field read followed soon by Instantiate means the field is a prefab.
						// The calls made on the local that received the copy tell what the prefab
						// carries.
						if (Instantiated(m, il, j, out int local) && Member(m, il, i + 1) is FieldInfo source && !source.IsStatic)
						{
							// `var x = Instantiate(field) [as T]; ... x.GetComponent<C>()`: the prefab in that field carries a C
							s_Templates.Add(source);
							// From the Instantiate on, every later read of that local followed by
							// a call is checked. Local -1 (a copy never stored) skips this loop.
							for (int k = j; local >= 0 && k + 6 < il.Length; k++)
							{
								int at = il[k] >= 0x06 && il[k] <= 0x09 && il[k] - 0x06 == local ? k + 1 : il[k] == 0x11 && il[k + 1] == local ? k + 2 : -1;
								if (at < 0 || (il[at] != 0x28 && il[at] != 0x6F)) continue;
								var get = Member(m, il, at + 1) as MethodInfo;
								// x.transform.GetChild(n): the prefab has n + 1 children
								if (get?.Name == "get_transform" && at + 11 < il.Length && il[at + 5] >= 0x16 && il[at + 5] <= 0x1E && (il[at + 6] == 0x6F || il[at + 6] == 0x28)
									&& (Member(m, il, at + 7) as MethodInfo)?.Name == "GetChild")
									s_Children[source] = Math.Max(s_Children.TryGetValue(source, out int kids) ? kids : 0, il[at + 5] - 0x16 + 1);
								if (get?.Name == "get_gameObject" && at + 10 < il.Length) get = Member(m, il, at + 6) as MethodInfo;
								if (get?.Name == "GetComponent" && get.IsGenericMethod) Need(source, get.GetGenericArguments()[0]);
							}
						}
						// A field read followed directly by a call on its value.
						if ((op == 0x28 || op == 0x6F) && Member(m, il, i + 1) is FieldInfo field && !field.IsStatic)
						{
							// field [.gameObject | .transform] then .GetComponent<T>() / .parent / .GetChild(n)
							var call = Member(m, il, j + 1) as MethodInfo;
							int k = j + 5;
							if ((call?.Name == "get_gameObject" || call?.Name == "get_transform") && k + 5 < il.Length && (il[k] == 0x28 || il[k] == 0x6F))
							{
								call = Member(m, il, k + 1) as MethodInfo;
								k += 5;
							}
							if (call?.Name == "GetComponent" && call.IsGenericMethod) Need(field, call.GetGenericArguments()[0]);
							else if (call?.Name == "get_parent")
							{
								s_OwnParent.Add(field); // `.parent.GetComponent<T>()`: the holder carries a T
								if (k + 5 < il.Length && (il[k] == 0x28 || il[k] == 0x6F) && Member(m, il, k + 1) is MethodInfo pc && pc.Name == "GetComponent" && pc.IsGenericMethod)
									Want(new Src { Key = ("parent", field) }, pc.GetGenericArguments()[0], 1);
							}
							else if (call?.Name == "get_transform" && k + 6 < il.Length && il[k] >= 0x16 && il[k] <= 0x1E
								&& (il[k + 1] == 0x6F || il[k + 1] == 0x28) && (Member(m, il, k + 2) as MethodInfo)?.Name == "GetChild")
							{
								s_Children[field] = Math.Max(s_Children.TryGetValue(field, out int was) ? was : 0, il[k] - 0x16 + 1);
								// .GetChild(n).GetComponent<T>(): that child carries a T
								if (k + 11 < il.Length && (il[k + 6] == 0x6F || il[k + 6] == 0x28) && Member(m, il, k + 7) is MethodInfo gc && gc.Name == "GetComponent" && gc.IsGenericMethod)
								{
									var key = (field, il[k] - 0x16);
									if (!s_ChildNeeds.TryGetValue(key, out var cn)) s_ChildNeeds[key] = cn = new List<Type>();
									if (!cn.Contains(gc.GetGenericArguments()[0])) cn.Add(gc.GetGenericArguments()[0]);
								}
							}
							continue;
						}
						// Otherwise a constant must follow the field: 0 to 8 come from the opcode
						// itself, larger ones from a one-byte operand. Nothing else counts.
						if (op >= 0x16 && op <= 0x1E) { n = op - 0x16; j += 1; }
						else if (op == 0x1F && j + 2 < il.Length) { n = il[j + 1]; j += 2; }
						else continue;
						if (j + 5 < il.Length && (il[j] == 0x6F || il[j] == 0x28) && (Member(m, il, j + 1) as MethodInfo)?.Name == "GetChild"
							&& Member(m, il, i + 1) is FieldInfo transform && !transform.IsStatic)
							s_Children[transform] = Math.Max(s_Children.TryGetValue(transform, out int was) ? was : 0, n + 1); // transformField.GetChild(n)
						// Field, then constant, then element load: the array needs index + 1
						// slots, the most any read asks for (`x[3]` gives 4).
						if (j >= il.Length || (il[j] != 0x9A && il[j] != 0xA3 && il[j] != 0x8F)) continue; // ldelem.ref, ldelem, ldelema
						if (!(Member(m, il, i + 1) is FieldInfo arr) || !arr.FieldType.IsArray) continue;
						s_Slots.TryGetValue(arr, out int had);
						if (n + 1 > had) s_Slots[arr] = n + 1;
					}
				}
			// The stack walk runs after the pattern pass, over every method, and adds to the same
			// tables.
			foreach (var t in Game.GetTypes())
				foreach (var m in t.GetMethods(BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					Flow(m);
			// the named children of a value (a field's object, a parameter) and what is read off them, its source's carry
			void Names(object of, Src src)
			{
				// Copies every name registered under the value, with what is wanted of that child,
				// onto the source's own child key.
				if (s_ChildNames.TryGetValue(of, out var names))
					foreach (var n in names.ToList()) foreach (var w in Wants(("child", of, n)).ToList()) Want(new Src { Key = ("child", src.Key, n) }, w.Key, w.Value);
			}
			// Each pass moves wants one link back: from a field to its source, from a parameter to
			// what is handed in, from an out value to the field stored in it. Three passes reach
			// three links; a longer chain stops short.
			for (int pass = 0; pass < 3; pass++) // through chains of them (a parameter kept in a field, handed on, copied)
			{
				foreach (var kv in s_CopyOf) // a copy (or a parameter) kept in a field: what is read off that field, its source carries
					{
						foreach (var src in kv.Value)
						{
							if (s_Needs.TryGetValue(kv.Key, out var list)) foreach (var w in list.ToList()) Want(src, w, 1);
							if (s_Wants.TryGetValue(kv.Key, out var wants)) foreach (var w in wants.ToList()) Want(src, w.Key, w.Value);
							Names(kv.Key, src);
						}
					}
				foreach (var kv in s_Handed) // a value handed to a method carries what the method reads off its parameter
					foreach (var src in kv.Value)
					{
						if (s_Wants.TryGetValue(kv.Key, out var wants)) foreach (var w in wants.ToList()) Want(src, w.Key, w.Value);
						Names(kv.Key, src);
					}
				// A parameter whose code calls GetChild(n) gives every array element handed in as
				// that parameter n + 1 children.
				foreach (var kv in s_Handed) // and its children (an array element's)
					if (kv.Key is ValueTuple<MethodInfo, int> pk && s_ParamChildren.TryGetValue(pk, out int kids))
						foreach (var src in kv.Value) if (src.Key is ValueTuple<string, FieldInfo> e && e.Item1 == "elem") s_ElemChildren[e.Item2] = Math.Max(kids, s_ElemChildren.TryGetValue(e.Item2, out int had) ? had : 0);
				foreach (var kv in s_OutOf) // an out value carries what its caller reads off it
					foreach (var w in Wants(("out", kv.Key.Item1, kv.Key.Item2)).ToList())
						foreach (var src in kv.Value) Want(src, w.Key, w.Value);
			}
			// For each hand-listed need, the field becomes a prefab field and its prefab carries
			// the component.
			foreach (var more in MoreNeeds)
			{
				var f = Type(more[0])?.GetField(more[1]);
				var t = Type(more[2]);
				if (f != null && t != null) { s_Templates.Add(f); Need(f, t); }
			}
			// Hand-listed counts replace what the scan found. For an array this is its slot count.
			// For any other field it is that many children, each with the components named after
			// the count (chatPrefab: 4 children, each with 4 components).
			foreach (var more in MoreSlots)
			{
				var f = Type(more[0])?.GetField(more[1]);
				if (f != null && !f.FieldType.IsArray) // an object's children, each carrying the components named after the count
					for (int n = s_Children[f] = int.Parse(more[2]); n-- > 0; ) s_ChildNeeds[(f, n)] = more.Skip(3).Select(Type).ToList();
				else if (f != null) s_Slots[f] = int.Parse(more[2]);
			}
		}
		// ---- the flow scan: a small stack walk over each method's IL that follows where a value read from a field goes ----
		// Src: a field's object (Key the FieldInfo), an element of an array field (Key ("elem", field)), a named child of a
		// value (Key ("child", the value's key, name)), a method's parameter (Key (method, index)), with Copy when it is an
		// Instantiate'd copy, Many when it is a GetComponents<T>() array (of that source), Const an int constant.
		sealed class Src { public object Key; public bool Copy; public Type Many; public int Const = -1; public string Str; }
		/// <summary>
		/// Per key (a field, an element, a child, a parameter or an out value): each component
		/// type, with the count wanted.
		/// </summary>
		static readonly Dictionary<object, Dictionary<Type, int>> s_Wants = new Dictionary<object, Dictionary<Type, int>>();
		/// <summary>
		/// Per game method and parameter position: every value handed in.
		/// </summary>
		static readonly Dictionary<object, List<Src>> s_Handed = new Dictionary<object, List<Src>>();
		static readonly Dictionary<FieldInfo, List<Src>> s_CopyOf = new Dictionary<FieldInfo, List<Src>>(); // field = Instantiate(source) or = parameter (each one)
		static readonly Dictionary<ValueTuple<MethodInfo, int>, List<Src>> s_OutOf = new Dictionary<ValueTuple<MethodInfo, int>, List<Src>>(); // out parameter = source
		static readonly HashSet<FieldInfo> s_Holders = new HashSet<FieldInfo>(); // where the code puts copies (content of lists)
		static readonly Dictionary<FieldInfo, int> s_ElemChildren = new Dictionary<FieldInfo, int>(); // arrayField[i].transform.GetChild(n)
		static readonly Dictionary<ValueTuple<MethodInfo, int>, int> s_ParamChildren = new Dictionary<ValueTuple<MethodInfo, int>, int>(); // parameter.transform.GetChild(n)
		static readonly Dictionary<FieldInfo, int> s_HolderChildren = new Dictionary<FieldInfo, int>(); // arrayField[i].transform.parent.GetChild(n)
		static readonly Dictionary<object, List<string>> s_ChildNames = new Dictionary<object, List<string>>(); // value.transform.Find(name) (a field's, a parameter's, ...)
		static Dictionary<short, System.Reflection.Emit.OpCode> s_Ops;

		static readonly Dictionary<Type, bool> s_ReadsParent = new Dictionary<Type, bool>();
		/// <summary>
		/// Whether any method declared on the type reads a parent. Cached per type; false for types
		/// outside the game.
		/// </summary>
		static bool ReadsOwnParent(Type t)
		{
			if (s_ReadsParent.TryGetValue(t, out bool reads)) return reads;
			reads = false;
			if (t.Assembly == Game)
				foreach (var m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					byte[] il;
					try { il = m.GetMethodBody()?.GetILAsByteArray(); } catch (Exception) { continue; }
					for (int i = 0; il != null && i + 4 < il.Length && !reads; i++)
						reads = (il[i] == 0x28 || il[i] == 0x6F) && (Member(m, il, i + 1) as MethodInfo)?.Name == "get_parent";
				}
			return s_ReadsParent[t] = reads;
		}

		/// <summary>
		/// Records that the value under s.Key carries count of type t, and the highest count wins.
		/// A single one wanted of a field also goes to s_Needs. A named child also registers its
		/// name on the parent's key, so Dress makes it.
		/// </summary>
		static void Want(Src s, Type t, int count)
		{
			if (s?.Key == null || !typeof(Component).IsAssignableFrom(t) || t.IsAbstract || typeof(Transform).IsAssignableFrom(t)) return;
			if (s.Key is FieldInfo f && count <= 1) Need(f, t);
			if (s.Key is ValueTuple<string, object, string> c)
			{
				if (!s_ChildNames.TryGetValue(c.Item2, out var names)) s_ChildNames[c.Item2] = names = new List<string>();
				if (!names.Contains(c.Item3)) names.Add(c.Item3);
			}
			if (!s_Wants.TryGetValue(s.Key, out var d)) s_Wants[s.Key] = d = new Dictionary<Type, int>();
			d[t] = Math.Max(count, d.TryGetValue(t, out int had) ? had : 0);
		}
		/// <summary>
		/// Gives an empty table when nothing is wanted; that table is not stored.
		/// </summary>
		static Dictionary<Type, int> Wants(object key) { ScanCode(); return s_Wants.TryGetValue(key, out var d) ? d : new Dictionary<Type, int>(); }

		/// <summary>
		/// Walks one method's instructions once, front to back, keeping a rough stack of Src values
		/// (null where nothing is known). It records what the code reads off field objects,
		/// parameters, copies and children. Branches are not followed, so a value that reaches an
		/// instruction only through a jump is lost.
		/// </summary>
		static void Flow(MethodInfo m)
		{
			byte[] il;
			try { il = m.GetMethodBody()?.GetILAsByteArray(); } catch (Exception) { return; }
			if (il == null) return;
			// The opcode table is built once, keyed by opcode value. Two-byte opcodes start with
			// 0xFE and are keyed as 0xFE00 plus the second byte.
			if (s_Ops == null)
			{
				s_Ops = new Dictionary<short, System.Reflection.Emit.OpCode>();
				foreach (var f in typeof(System.Reflection.Emit.OpCodes).GetFields(BindingFlags.Public | BindingFlags.Static))
					if (f.GetValue(null) is System.Reflection.Emit.OpCode op) s_Ops[op.Value] = op;
			}
			var stack = new List<Src>();
			var locals = new Dictionary<int, Src>();
			var hoisted = new Dictionary<FieldInfo, Src>(); // an iterator's locals, kept in fields of its own (`<effect>5__1`)
			// An empty pop gives null rather than throwing. The stack is only approximate, since
			// it is cleared at every branch and after an unresolved call.
			Src Pop() { if (stack.Count == 0) return null; var v = stack[stack.Count - 1]; stack.RemoveAt(stack.Count - 1); return v; }
			for (int i = 0; i < il.Length;)
			{
				short code = il[i] == 0xFE && i + 1 < il.Length ? (short)(0xFE00 | il[i + 1]) : il[i];
				// An opcode missing from the table ends the walk of this method. Its operand size
				// is then unknown, and every later byte would be misread.
				if (!s_Ops.TryGetValue(code, out var op)) return;
				int at = i + op.Size;
				// Operand bytes per operand type. A switch holds a 4-byte count and then 4 bytes
				// per target, so a switch with 3 targets takes 16 bytes.
				int size = op.OperandType switch
				{
					System.Reflection.Emit.OperandType.InlineNone => 0,
					System.Reflection.Emit.OperandType.ShortInlineBrTarget or System.Reflection.Emit.OperandType.ShortInlineI or System.Reflection.Emit.OperandType.ShortInlineVar => 1,
					System.Reflection.Emit.OperandType.InlineVar => 2,
					System.Reflection.Emit.OperandType.InlineI8 or System.Reflection.Emit.OperandType.InlineR => 8,
					System.Reflection.Emit.OperandType.InlineSwitch => 4 + 4 * BitConverter.ToInt32(il, at),
					_ => 4,
				};
				i = at + size;
				string name = op.Name;
				int Operand() => size == 1 ? il[at] : size == 2 ? BitConverter.ToUInt16(il, at) : BitConverter.ToInt32(il, at);
				// Short forms carry the index in their name (ldloc.2 gives 2, ldarg.1 gives 1).
				// The other forms read it from the operand.
				int Index() => name[name.Length - 2] == '.' && char.IsDigit(name[name.Length - 1]) ? name[name.Length - 1] - '0' : Operand();
				if (name.StartsWith("ldc.i4"))
				{
					// ldc.i4.m1 gives -1, the eight-letter forms ldc.i4.0 to ldc.i4.8 give their
					// digit, and ldc.i4.s and ldc.i4 give their operand. Const -1 also means "no
					// constant", so every use below skips a pushed -1.
					int k = name == "ldc.i4.m1" ? -1 : name.Length == 8 && char.IsDigit(name[7]) ? name[7] - '0' : Operand();
					stack.Add(new Src { Const = k });
				}
				else if (name == "ldstr") stack.Add(new Src { Str = SafeString(m, il, at) });
				else if (name == "ldfld" || name == "ldsfld")
				{
					if (name == "ldfld") Pop();
					var field = Member(m, il, at) as FieldInfo;
					stack.Add(field != null && hoisted.TryGetValue(field, out var local) ? local : new Src { Key = field });
				}
				else if (name == "stfld" || name == "stsfld")
				{
					var v = Pop();
					if (name == "stfld") Pop();
					// A field whose name holds >5__ keeps a coroutine's local between its steps.
					// The value stored there is handed back on the next read of that field, so
					// tracking survives the yield.
					if (Member(m, il, at) is FieldInfo hf && hf.Name.Contains(">5__")) hoisted[hf] = v;
					// Only a copy or a parameter stored in a field is recorded as that field's
					// source. A plain field-to-field store is not followed.
					if (v?.Key != null && (v.Copy || v.Key is ValueTuple<MethodInfo, int>) && Member(m, il, at) is FieldInfo kept)
					{
						if (!s_CopyOf.TryGetValue(kept, out var l)) s_CopyOf[kept] = l = new List<Src>();
						l.Add(v);
					}
				}
				else if (name.StartsWith("ldloca")) stack.Add(new Src { Key = ("loca", Index()) });
				else if (name == "stind.ref") // `out x = field`: what the caller reads off its out value, the field's object carries
				{
					var v = Pop();
					// Pops the value and then the address. The store is kept only when the address
					// is one of the method's own parameters, i.e. its out parameter.
					if (Pop()?.Key is ValueTuple<MethodInfo, int> p && v?.Key != null)
					{
						if (!s_OutOf.TryGetValue(p, out var l)) s_OutOf[p] = l = new List<Src>();
						l.Add(v);
					}
				}
				else if (name.StartsWith("ldloc") && !name.StartsWith("ldloca"))
					stack.Add(locals.TryGetValue(Index(), out var v) ? v : null);
				else if (name.StartsWith("stloc")) locals[Index()] = Pop();
				else if (name.StartsWith("ldarg") && !name.StartsWith("ldarga"))
				{
					// Argument 0 of an instance method is this, which gets no Src (a = -1 gives
					// null).
					int a = Index() - (m.IsStatic ? 0 : 1);
					stack.Add(a >= 0 ? new Src { Key = (m, a) } : null);
				}
				else if (name == "ldelem.ref" || name == "ldelem" || name == "ldelema")
				{
					var index = Pop();
					var arr = Pop();
					// GetComponents<T>()[n] with a constant n means the source carries n + 1 Ts;
					// index 2 wants 3.
					if (arr?.Many != null && index?.Const >= 0) Want(new Src { Key = arr.Key }, arr.Many, index.Const + 1);
					// Only a field's own array gives element sources. The elements of a copy, or
					// of a GetComponents array, are not that field's elements.
					if (arr?.Key is FieldInfo af && arr.Many == null && af.FieldType.IsArray && !arr.Copy)
					{
						stack.Add(new Src { Key = ("elem", af) });
					}
					else stack.Add(null);
				}
				else if (name.StartsWith("stelem"))
				{
					Pop();
					var index = Pop();
					// A store at a constant index into a field's array raises that array's slot
					// count to index + 1. The count never goes down.
					if (Pop()?.Key is FieldInfo af && af.FieldType.IsArray && index?.Const >= 0)
						s_Slots[af] = Math.Max(index.Const + 1, s_Slots.TryGetValue(af, out int had) ? had : 0);
				}
				else if (name == "castclass" || name == "isinst") { }
				else if (name == "dup") stack.Add(stack.Count > 0 ? stack[stack.Count - 1] : null);
				else if (name == "call" || name == "callvirt" || name == "newobj")
				{
					var callee = Member(m, il, at) as MethodBase;
					// With the callee unresolved, its argument count is unknown, so the whole
					// stack is dropped and the walk goes on at the next instruction.
					if (callee == null) { stack.Clear(); continue; }
					var ps = callee.GetParameters();
					var args = new Src[ps.Length];
					// Arguments come off the stack last first, then the instance of an instance
					// call. newobj has no instance on the stack.
					for (int k = ps.Length - 1; k >= 0; k--) args[k] = Pop();
					var self = callee.IsStatic || name == "newobj" ? null : Pop();
					// A static call's first argument is what it acts on (an extension method's
					// this); otherwise the instance is.
					var target = callee.IsStatic && args.Length > 0 ? args[0] : self;
					var mi = callee as MethodInfo;
					Src result = null;
					switch (callee.Name)
					{
						case "get_gameObject": case "get_transform": result = self; break;
						case "get_parent": // an array element's `.transform.parent`: each element sits in a holder of its own
							if (self?.Key is ValueTuple<string, FieldInfo> ep && ep.Item1 == "elem") result = new Src { Key = ("holder", ep.Item2) };
							if (self?.Key is FieldInfo of && !of.IsStatic && !self.Copy && self.Many == null) s_OwnParent.Add(of); // `field.gameObject.transform.parent` too
							break;
						case "GetChild": // an array element's (or its holder's) child by a constant index: it has that many children
							if (self?.Key is ValueTuple<string, FieldInfo> el && args.Length == 1 && args[0]?.Const >= 0)
							{
								var kids = el.Item1 == "elem" ? s_ElemChildren : s_HolderChildren;
								kids[el.Item2] = Math.Max(args[0].Const + 1, kids.TryGetValue(el.Item2, out int hadKids) ? hadKids : 0);
								result = new Src { Key = (el.Item1, el.Item2, args[0].Const) };
							}
							else if (self?.Key is ValueTuple<MethodInfo, int> pk && args.Length == 1 && args[0]?.Const >= 0) // a parameter's: what is handed in
								s_ParamChildren[pk] = Math.Max(args[0].Const + 1, s_ParamChildren.TryGetValue(pk, out int hadArg) ? hadArg : 0);
							break;
						case "get_Item": // an element of a List<T> field, as of an array field
							if (self?.Key is FieldInfo lf && lf.FieldType.IsGenericType && !self.Copy) result = new Src { Key = ("elem", lf) };
							break;
						case "GetComponentInChildren": // a part under the object when its code reads its own `transform.parent` (an effect)
							if (mi != null && mi.IsGenericMethod && target?.Key is FieldInfo cf && ReadsOwnParent(mi.GetGenericArguments()[0]))
								Want(new Src { Key = ("child", (object)cf, mi.GetGenericArguments()[0].Name) }, mi.GetGenericArguments()[0], 1);
							else if (mi != null && mi.IsGenericMethod) Want(target, mi.GetGenericArguments()[0], 1);
							break;
						case "GetComponent": case "GetOrAddComponent": // a part of the same object
							if (mi != null && mi.IsGenericMethod) { Want(target, mi.GetGenericArguments()[0], 1); result = target; }
							break;
						case "GetComponents":
							if (mi != null && mi.IsGenericMethod && target != null) result = new Src { Key = target.Key, Many = mi.GetGenericArguments()[0] };
							break;
						case "Find": case "FindChild":
							if (self?.Key != null && args.Length == 1 && args[0]?.Str != null) result = new Src { Key = ("child", self.Key, args[0].Str) };
							break;
						case "Instantiate":
							// The copy keeps its source's key with Copy set, so whatever is read
							// off the copy is wanted of the field it came from. A second argument
							// that is a field is where copies get put.
							if (args.Length > 0 && args[0]?.Key != null) result = new Src { Key = args[0].Key, Copy = true };
							if (args.Length > 0 && args[0]?.Key is FieldInfo prefab && !prefab.IsStatic) s_Templates.Add(prefab);
							if (args.Length > 1 && args[1]?.Key is FieldInfo into) s_Holders.Add(into);
							break;
						case "SetParent": case "SetParentReset":
							if (args.Length > (callee.IsStatic ? 1 : 0) && args[callee.IsStatic ? 1 : 0]?.Key is FieldInfo parent) s_Holders.Add(parent);
							break;
					}
					// Values handed to the game's own methods are kept per method and position.
					// The passes in ScanCode then carry what the method reads off that parameter
					// back to each value handed in. Constructors get no key and are skipped.
					if (callee.DeclaringType?.Assembly == Game)
						for (int k = 0; k < args.Length; k++)
							if (args[k]?.Key != null) // a value, or a parameter handed on
							{
								var key = ((MethodInfo)null, 0);
								if (callee is MethodInfo cm) key = (cm, k);
								if (key.Item1 == null) continue;
								if (!s_Handed.TryGetValue(key, out var l)) s_Handed[key] = l = new List<Src>();
								l.Add(args[k]);
							}
					// For an out argument, the local whose address went in now holds the callee's
					// out value at that position.
					for (int k = 0; k < args.Length; k++)
						if (args[k]?.Key is ValueTuple<string, int> loc && mi != null) locals[loc.Item2] = new Src { Key = ("out", mi, k) };
					// Only calls that leave a value push one (null when untracked), so the stack
					// depth stays in step with the code.
					if (name == "newobj" || (mi != null && mi.ReturnType != typeof(void))) stack.Add(result);
				}
				else
				{
					// The pop count comes from the stack behaviour's name, one for each part that
					// is not Pop0 (Pop1_pop1 gives two, Popi_popi_popi three). Varpop counts as
					// none: call, callvirt and newobj never reach this branch.
					int pops = op.StackBehaviourPop.ToString().Split('_').Count(x => x != "Pop0");
					if (op.StackBehaviourPop == System.Reflection.Emit.StackBehaviour.Varpop) pops = 0;
					for (int k = 0; k < pops; k++) Pop();
					var push = op.StackBehaviourPush.ToString();
					// Push0 pushes nothing and Push1_push1 pushes two. Every other push is one
					// unknown value, which keeps the stack depth in step.
					for (int k = push == "Push0" ? 0 : push == "Push1_push1" ? 2 : 1; k > 0; k--) stack.Add(null);
				}
				// After a jump, a return or a throw, the next instruction can be reached from
				// elsewhere, so nothing on the stack is kept across it.
				if (op.FlowControl == System.Reflection.Emit.FlowControl.Branch || op.FlowControl == System.Reflection.Emit.FlowControl.Cond_Branch
					|| op.FlowControl == System.Reflection.Emit.FlowControl.Return || op.FlowControl == System.Reflection.Emit.FlowControl.Throw)
					stack.Clear();
			}
		}
		static string SafeString(MethodInfo m, byte[] il, int at)
		{
			try { return m.Module.ResolveString(BitConverter.ToInt32(il, at)); } catch (Exception) { return null; }
		}

		static void Need(FieldInfo f, Type want)
		{
			if (!typeof(Component).IsAssignableFrom(want) || want.IsAbstract || typeof(Transform).IsAssignableFrom(want)) return;
			if (!s_Needs.TryGetValue(f, out var list)) s_Needs[f] = list = new List<Type>();
			if (!list.Contains(want)) list.Add(want);
		}

		// An Instantiate call within a few instructions of `at` whose result goes to a local (its index in `local`, else -1).
		static bool Instantiated(MethodInfo m, byte[] il, int at, out int local)
		{
			local = -1;
			// Looks at most 40 bytes ahead.
			for (int k = at; k < at + 40 && k + 5 < il.Length; k++)
			{
				// If another field is read before any Instantiate, that later field is what goes
				// into it.
				if (il[k] == 0x7B) return false; // another field read: the field is not what is instantiated
				if (il[k] != 0x28 && il[k] != 0x6F) continue;
				var call = Member(m, il, k + 1) as MethodBase;
				if (call == null) continue;
				// A call into the game's own code first means the value goes elsewhere. Engine
				// calls in between (such as the parent's transform) are stepped over.
				if (call.Name != "Instantiate") { if (call.DeclaringType?.Assembly == Game) return false; continue; }
				int n = k + 5;
				// An optional cast after Instantiate, then a store to a local: locals 0 to 3 are
				// taken from the opcode, others from a one-byte index. Any other use still counts
				// as an Instantiate, with local -1.
				if (n + 5 < il.Length && (il[n] == 0x74 || il[n] == 0x75)) n += 5; // castclass / isinst
				if (n < il.Length && il[n] >= 0x0A && il[n] <= 0x0D) local = il[n] - 0x0A;
				else if (n + 1 < il.Length && il[n] == 0x13) local = il[n + 1];
				return true;
			}
			return false;
		}
		static bool IsTemplate(FieldInfo f) { ScanCode(); return s_Templates.Contains(f); }
		// A widget (BImage, ...), or a game type that several fields of one zone (its nested structs too, their elements and named
		// children) read off their objects (the coach's sprite and prompt box, each sliding with its SmoothLerp; an M2G node's
		// cracker and its played matches' ticks, each a ParticleEffectController): each field holds an object of its own, not the
		// scene's one instance.
		static Type Outer(Type t) { while (t.DeclaringType != null) t = t.DeclaringType; return t; }
		static FieldInfo FieldOf(object key) => key as FieldInfo ?? (key is ValueTuple<string, FieldInfo> e ? e.Item2 : key is ValueTuple<string, object, string> c ? FieldOf(c.Item2) : null);
		/// <summary>
		/// True for a widget, or when another field of the same outer type needs or wants the same
		/// type; each such field then gets an object of its own.
		/// </summary>
		static bool OwnEach(FieldInfo f, Type t) => Widget(t) || s_Needs.Any(kv => kv.Key != f && Outer(kv.Key.DeclaringType) == Outer(f.DeclaringType) && kv.Value.Contains(t))
			|| s_Wants.Any(kv => FieldOf(kv.Key) is FieldInfo g && g != f && kv.Value.ContainsKey(t) && Outer(g.DeclaringType) == Outer(f.DeclaringType));
		static bool OwnParent(FieldInfo f) { ScanCode(); return s_OwnParent.Contains(f); }
		static int Children(FieldInfo f) { ScanCode(); return s_Children.TryGetValue(f, out int n) ? n : 0; }
		// What the scan cannot follow (the copy handed to another method before GetComponent; the shot ball's parts, which
		// read their zone off the ball itself): class, field, component.
		static readonly string[][] MoreNeeds =
		{
			new[] { "ArenaZone", "ArenaPrefab", "ArenaPrefabManager" },
			new[] { "GameZone", "termsAndCondition", "TermsandConditonManager" },
			new[] { "GameUIZone", "RateUsPopUp", "RateUsManager" },
			new[] { "UIStashBallZone", "ballCardOption", "BallCardOptionZone" }, // the card menu, read through the manager's own field
			new[] { "TournamentRewardManager", "tournamentRewardPrefab", "TournamentRewardPrefabManager" }, // copies kept in a coroutine's fields
			new[] { "PlayerShotCalculator", "shotBallPrefab", "ShotBallAudioController" }, new[] { "PlayerShotCalculator", "shotBallPrefab", "ShotBallVfxManager" },
			new[] { "PlayerShotCalculator", "aiShotBallPrefab", "ShotBallAudioController" }, new[] { "PlayerShotCalculator", "aiShotBallPrefab", "ShotBallVfxManager" },
		};

		// Slot counts indexed by a variable: zone, array field, count (one claim effect per backboard effect: points, boost,
		// diamond; the 3 point contest's rack of 25 balls; an M2G node's matches, states and rewards, its popup's courts; the M2G brackets' schools).
		static readonly string[][] MoreSlots =
		{
			new[] { "BackboardVfxZone", "backBoardClaimVFX", "3" },
			new[] { "ThreePCScoreHudZone", "totalBalls", "25" }, new[] { "TutorialZone", "balls", "3" },
			new[] { "M2GUnivPrefabZone", "matchPlayed", "3" }, new[] { "M2GUnivPrefabZone", "matchUnplayed", "3" }, // a node's 3 matches
			new[] { "M2GUnivPrefabZone", "rewardLight", "3" }, // one light per node state (active, played, grey)
			new[] { "M2GUnivPrefabZone", "rewardNormalIcon", "6" }, new[] { "M2GUnivPrefabZone", "rewardGreyIcon", "6" }, // per M2GRewards
			new[] { "M2GMatchInfoZone", "courtIcon", "6" }, new[] { "M2GMatchInfoZone", "arena", "5" }, // a node's 3 courts (+3 on a special node); the 5 courts
			// the post-match chat's page: 4 messages (the data's 8 on the chat's 2 pages, one dot each), each a button
			new[] { "ChatZone", "chatPrefab", "4", "ChatPrefabManager", "ChatPrefabZone", "BButton", "BImage" },
			new[] { "M2GBracketZone", "Level1Nodes", "8" }, new[] { "M2GBracketZone", "Level2Nodes", "4" }, new[] { "M2GBracketZone", "Level3Nodes", "2" }, // the brackets' 8, 4, 2 schools
		};

		static int Slots(FieldInfo f) { ScanCode(); return s_Slots.TryGetValue(f, out int c) ? c : 0; }
		static List<Type> Needs(FieldInfo f) { ScanCode(); return s_Needs.TryGetValue(f, out var l) ? l : new List<Type>(); }

		// Gives the object in a field what the code reads off it (a game type: the scene's instance's object when one exists).
		static GameObject Provide(GameObject go, List<Type> needs) => Provide(go, needs.ToDictionary(t => t, t => 1));
		/// <summary>
		/// Adds components until each type reaches the count wanted (2 wanted, 1 there: one added).
		/// A null from AddComponent ends that type's loop. Game components made here are queued for
		/// wiring.
		/// </summary>
		static GameObject Provide(GameObject go, Dictionary<Type, int> needs)
		{
			foreach (var need in needs)
				for (int n = go.GetComponents(need.Key).Length; n < need.Value; n++)
				{
					var c = go.AddComponent(need.Key);
					if (c != null && need.Key.Assembly == Game) s_Built.Add(c);
					if (c == null) break;
				}
			return go;
		}
		// What the code reads off the object of a field (or an array field's element: key ("elem", field)), and its named children.
		static void Dress(GameObject go, object key)
		{
			if (go == null) return;
			Provide(go, Wants(key));
			// An element whose children the code indexes gets them up to the count, named field +
			// Child + n.
			if (key is ValueTuple<string, FieldInfo> el && s_ElemChildren.TryGetValue(el.Item2, out int kids))
				for (int n = go.transform.childCount; n < kids; n++) Provide(Child(go, el.Item2.Name + "Child" + n, go.transform.position, Vector3.one), Wants(("elem", el.Item2, n)));
			// An element whose code reads .parent.GetChild(n) is moved into a holder of its own as
			// child 0, with parts 1 to n beside it. The name check stops a second Dress from
			// wrapping it again.
			if (key is ValueTuple<string, FieldInfo> eh && s_HolderChildren.TryGetValue(eh.Item2, out int around) && go.transform.parent?.name != go.name + "Holder")
			{
				var holder = Child(go.transform.parent.gameObject, go.name + "Holder", go.transform.position, Vector3.one);
				go.transform.SetParent(holder.transform, false); // the element is its holder's first child
				for (int n = 1; n < around; n++) Provide(Child(holder, go.name + "Part" + n, go.transform.position, Vector3.one), Wants(("holder", eh.Item2, n)));
			}
			// Named children are found by name, or made when missing.
			if (s_ChildNames.TryGetValue(key, out var names))
				foreach (var n in names)
					Provide(go.transform.Find(n)?.gameObject ?? Child(go, n, go.transform.position, Vector3.one), Wants(("child", key, n)));
		}

		/// <summary>
		/// An object for one empty slot. A GameObject, Transform or component goes on a new child
		/// of owner, named after the slot (field + index). Any other type is loaded from Resources
		/// by that name, or else made as a new instance.
		/// </summary>
		static Object SlotObject(Type et, string name, GameObject owner)
		{
			if (et == typeof(GameObject) || typeof(Component).IsAssignableFrom(et))
			{
				var child = new GameObject(name);
				child.transform.SetParent(owner.transform, false);
				if (et == typeof(GameObject)) return child;
				if (typeof(Transform).IsAssignableFrom(et)) return child.transform;
				var c = et.IsAbstract ? null : child.AddComponent(et);
				if (c != null && et.Assembly == Game) s_Built.Add(c);
				return c;
			}
			return Resources.Load(name, et) ?? (et.IsAbstract ? null : Activator.CreateInstance(et, true) as Object);
		}

		static MemberInfo Member(MethodInfo m, byte[] il, int at)
		{
			try
			{
				// The generic arguments of the method and of its type go along, so tokens inside
				// generic code resolve. Anything unresolvable gives null.
				var generic = m.DeclaringType.IsGenericType ? m.DeclaringType.GetGenericArguments() : null;
				return m.Module.ResolveMember(BitConverter.ToInt32(il, at), generic, m.IsGenericMethod ? m.GetGenericArguments() : null);
			}
			catch (Exception) { return null; }
		}

		/// <summary>
		/// Fills the serialized fields of one game component or serialized value, making objects
		/// under owner where nothing fits. Every game component it makes is queued in s_Built, so
		/// WireAll wires that too.
		/// </summary>
		static void Wire(object target, GameObject owner, int depth)
		{
			// Nested serialized values stop at depth 6, which also ends a value type that holds
			// its own type.
			if (depth > 6 || target == null) return;
			if (target is Component comp)
			{
				AddZones(comp);
				// Other game scripts on the same object are queued too; one added through
				// RequireComponent would otherwise stay unwired.
				foreach (var other in comp.GetComponents<MonoBehaviour>()) if (other.GetType().Assembly == Game) s_Built.Add(other); // RequireComponent's too
				foreach (var need in SelfNeeds(comp.GetType())) if (comp.GetComponent(need) == null) comp.gameObject.AddComponent(need);
			}
			for (var t = target.GetType(); t != null && t.Assembly == Game; t = t.BaseType)
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					// Only what the inspector would hold: public or [SerializeField], not
					// [NonSerialized], not readonly. RuntimeSlots stay empty for the code to fill.
					if (!(f.IsPublic || f.IsDefined(typeof(SerializeField))) || f.IsNotSerialized || f.IsInitOnly || RuntimeSlots.Contains(f.Name)) continue;
					var ft = f.FieldType;
					// Arrays are grown only when the scan found constant indexes into them; any
					// other array is left as it is.
					if (ft.IsArray && (typeof(Object).IsAssignableFrom(ft.GetElementType()) || Serial(ft.GetElementType())) && Slots(f) > 0)
					{
						var had = f.GetValue(target) as Array;
						// Never shrinks: 2 found slots on a 5-long array keep 5.
						int count = Math.Max(Slots(f), had?.Length ?? 0);
						var arr = Array.CreateInstance(ft.GetElementType(), count);
						had?.CopyTo(arr, 0);
						for (int i = 0; i < count; i++)
							if (Serial(ft.GetElementType())) // an array of the game's serialized structs: each element filled as a field of that type
							{
								object e = arr.GetValue(i) ?? Activator.CreateInstance(ft.GetElementType(), true);
								Wire(e, owner, depth + 1);
								arr.SetValue(e, i);
							}
							else if (arr.GetValue(i) as Object == null) arr.SetValue(SlotObject(ft.GetElementType(), f.Name + i, owner), i);
						f.SetValue(target, arr);
						foreach (var e in arr) Dress(e is Component ec ? ec.gameObject : e as GameObject, ("elem", f));
					}
					else if (typeof(Component).IsAssignableFrom(ft) && ft.Assembly == Game)
					{
						if (f.GetValue(target) as Object != null) continue;
						bool template = IsTemplate(f);
						bool widget = Widget(ft); // a widget (BText, BButton, ...): each field its own object, as in a scene
						// A prefab field gets its prefab's component, and a widget gets an object
						// of its own. Otherwise the field takes the nearest matching component on
						// the owner or one of its parents.
						Component v = template ? Template(f, owner).GetComponent(ft) : widget ? null : InParent(owner, ft);
						// Next comes the scene's one instance of the type. This step never applies
						// to an object under Prefabs, which would tie a prefab to the live scene.
						if (v == null && !template && !widget && !IsUnder(owner, "Prefabs")) v = SceneInstance(ft, owner.scene);
						// Otherwise a new child named after the field, or the prefab itself. Made
						// children stop 12 levels deep, so a type holding its own type ends.
						if (v == null && !ft.IsAbstract && Depth(owner) < 12)
						{
							var child = template ? Template(f, owner) : new GameObject(f.Name);
							if (!template) child.transform.SetParent(owner.transform, false);
							v = child.AddComponent(ft);
							if (v != null) s_Built.Add(v);
						}
						// The filled object also gets what the code reads off this field's object
						// and its named children.
						if (v != null) { f.SetValue(target, v); Provide(v.gameObject, Needs(f)); Dress(v.gameObject, f); }
					}
					else if ((ft == typeof(GameObject) || (typeof(Component).IsAssignableFrom(ft) && ft.Assembly == typeof(Object).Assembly))
						&& (Needs(f).Count > 0 || IsTemplate(f) || OwnParent(f) || Children(f) > 0 || Wants(f).Count > 0 || s_ChildNames.ContainsKey(f)))
					{
						var had = f.GetValue(target) as Object;
						GameObject go = had is GameObject g0 ? g0 : (had as Component)?.gameObject;
						if (go == null && IsTemplate(f)) go = Template(f, owner).gameObject;
						if (go == null)
						{
							var game = Needs(f).FirstOrDefault(x => x.Assembly == Game);
							// A needed game type reuses the scene's one instance. When several
							// fields of this zone read it (OwnEach), each field gets an object of
							// its own instead.
							var inScene = game != null && !IsUnder(owner, "Prefabs") && !OwnEach(f, game) ? SceneInstance(game, owner.scene) : null;
							go = inScene != null ? inScene.gameObject : new GameObject(f.Name);
							// A field whose parent the code uses sits in a holder of its own,
							// named field + Holder, which carries what is read off that parent.
							if (inScene == null) go.transform.SetParent(OwnParent(f) ? Provide(Child(owner, f.Name + "Holder", owner.transform.position, Vector3.one), Wants(("parent", f))).transform : owner.transform, false);
						}
						Provide(go, Needs(f));
						Dress(go, f);
						// Children are made up to the count the code indexes, and each is given
						// what is read off that child.
						for (int n = go.transform.childCount; n < Children(f); n++) Child(go, f.Name + n, go.transform.position, Vector3.one);
						for (int n = 0; n < Children(f); n++) if (s_ChildNeeds.TryGetValue((f, n), out var cn)) Provide(go.transform.GetChild(n).gameObject, cn);
						// A field that was already set keeps its value; its object is only
						// dressed. A component field takes the object's component of that type,
						// added when missing.
						if (had == null) f.SetValue(target, ft == typeof(GameObject) ? go : typeof(Transform).IsAssignableFrom(ft) ? go.transform : (object)(go.GetComponent(ft) ?? go.AddComponent(ft)));
					}
					else if (Serial(ft))
					{
						object v = f.GetValue(target);
						// A null class value is made with its non-public constructor. A struct
						// comes boxed from GetValue, is filled, and is written back by SetValue.
						if (v == null && ft.IsClass)
						{
							try { v = Activator.CreateInstance(ft, true); }
							catch (Exception) { continue; } // its constructor needs the running game: left to the filler
						}
						if (v == null) continue;
						Wire(v, owner, depth + 1);
						f.SetValue(target, v);
					}
				}
		}

		/// <summary>
		/// A [Serializable] class or struct of the game that is neither an engine object nor an
		/// enum. It is filled in place, like a zone.
		/// </summary>
		static bool Serial(Type t) => t.Assembly == Game && t.IsDefined(typeof(SerializableAttribute)) && !typeof(Object).IsAssignableFrom(t) && !t.IsEnum;

		// One prefab per field the code instantiates (a prefab that names its own prefab gets itself, as in Unity).
		static readonly Dictionary<FieldInfo, GameObject> s_TemplateOf = new Dictionary<FieldInfo, GameObject>();
		/// <summary>
		/// The stored prefab is reused while it is in the owner's scene; another scene gets a new
		/// one.
		/// </summary>
		static GameObject Template(FieldInfo f, GameObject owner)
		{
			if (s_TemplateOf.TryGetValue(f, out var go) && go != null && go.scene == owner.scene) return go;
			go = s_TemplateOf[f] = new GameObject(f.Name);
			go.transform.SetParent(Holder(owner).transform, false);
			return go;
		}

		// A game class over an engine widget (Text, Button, Image, ...) rather than over MonoBehaviour itself.
		static bool Widget(Type t)
		{
			while (t != null && t.Assembly == Game) t = t.BaseType;
			// Walks out past the game's types to the first engine base: Text, Image or Button give
			// true, MonoBehaviour gives false.
			return t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component);
		}

		static Component InParent(GameObject go, Type t)
		{
			// The owner's own object first, then each parent up to the root.
			for (var p = go.transform; p != null; p = p.parent) if (p.GetComponent(t) is Component c) return c;
			return null;
		}

		static int Depth(GameObject go) { int d = 0; for (var t = go.transform; t != null; t = t.parent) d++; return d; }

		// The scene's inactive holder of prefabs (what Instantiate copies; not live in the scene).
		static GameObject Holder(GameObject inScene)
		{
			// One per scene: an inactive root named Prefabs, so nothing it holds runs. IsUnder
			// checks for that name.
			if (s_Prefabs != null && s_Prefabs.scene == inScene.scene) return s_Prefabs;
			s_Prefabs = new GameObject("Prefabs");
			s_Prefabs.SetActive(false);
			return s_Prefabs;
		}

		static bool IsUnder(GameObject go, string rootName)
		{
			// Only the root's name is compared.
			for (var t = go.transform; t != null; t = t.parent) if (t.parent == null && t.name == rootName) return true;
			return false;
		}

		static Component SceneInstance(Type t, Scene scene)
		{
			foreach (var go in EngineHost.GameObjects)
			{
				// Prefabs never count as the scene's instance.
				if (IsUnder(go, "Prefabs")) continue;
				var c = go.GetComponent(t);
				if (c != null && go.scene == scene) return c;
			}
			return null;
		}

		// Sets a field through nested fields (structs written back).
		static void SetPath(object target, string[] path, int at, object value)
		{
			// Each level is written back after the one below it, so a struct on the path keeps the
			// change. A null along the way stops without a message.
			if (target == null) return;
			if (at == path.Length - 1) { Set(target, path[at], value); return; }
			object inner = Get(target, path[at]);
			SetPath(inner, path, at + 1, value);
			Set(target, path[at], inner);
		}

		static object Get(object target, string field) =>
			target?.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.GetValue(target);

		static void Set(object target, string field, object value)
		{
			var f = target?.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (f == null) { Console.Error.WriteLine("scene: no field " + field + " on " + target?.GetType().Name); return; }
			if (value is GameObject go && typeof(Component).IsAssignableFrom(f.FieldType)) value = go.GetComponent(f.FieldType); // its transform
			f.SetValue(target, value);
		}
	}
}
