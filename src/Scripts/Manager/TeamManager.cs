/*
 * Creates, replaces and dresses the two court avatars held in the TeamZone on this GameObject: the
 * user's avatar and the AI rival's. It also switches their controllers between UI mode and play.
 * The user avatar is built from the dashboard's stored model type and PlayerId, and the rival from
 * rivalAvatarModel. Swapping a model destroys the old instance, rebuilds it, and calls
 * setCorrectTeams to re-parent both avatars under team1 or team2 by the GameManager's player ID.
 * Rival skin and gear textures come from a university asset bundle, the casual gear bundle, a file
 * cache under persistentDataPath, or a background download that applies its texture through
 * applyTexturesToRival when it finishes. Gear the user selects is written back to UserStats, and
 * the rival pickers re-roll any pick whose name matches it.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using com.quavovel.util;
using com.quavovel.bball.manager;
using com.quavovel.bball.util;
using UnityEngine.Events;
using com.quavovel.bball.api;
using System.IO;
using com.quavovel.bball.play.animation;
using com.quavovel.bball.listener;
using System.Collections.Generic;
using com.quavovel.bball.play.manager;
using com.quavovel.bball.model;
using com.quavovel.bball.play.model;

public class TeamManager : BManager, IStash {

    /// <summary>
    /// Lazily fetches and caches the TeamZone on this GameObject. Every avatar reference
    /// (userAvatar, aiAvatar, userZone, aiZone, team parents and player lists) is read and written
    /// through it.
    /// </summary>
    public TeamZone mZone {
        get {
            if (_mZone == null) {
                _mZone = GetComponent<TeamZone>();
            }
            return _mZone;
        }
    }
    private TeamZone _mZone;

    /// <summary>
    /// Chooses the rival's male or female prefab in createAiPlayer, and decides whether the female
    /// bottom-eye material is skinned. Until changeAvatarModelForRival sets it, it holds the enum's
    /// default value.
    /// </summary>
    private AvatarModel rivalAvatarModel;
    /// <summary>
    /// Set by the two rival gear coroutines once a university bundle has been obtained. Each gear
    /// slot then reads from the bundle instead of the file cache or a download.
    /// </summary>
    public bool rivalUnivAssetBundleAvailable;
    /// <summary>
    /// The three rival textures are cleared at the start of each rival gear pass. They are
    /// overwritten again by applyTexturesToRival, including when a background download finishes
    /// later.
    /// </summary>
    public Texture rivalJerseyTexture;
    public Texture rivalShortsTexture;
    public Texture rivalShoesTexture;
    /// <summary>
    /// Static because the static download coroutine must read it without an instance. A finished
    /// gear download is applied to the rival only while this is false, and both rival gear
    /// coroutines clear it at the start.
    /// </summary>
    public static bool isCasualGearRival;
    #region MonoBehaviours

    /// <summary>
    /// Registers this manager in the shared stash listener list, so it receives the IStash
    /// callbacks implemented further down.
    /// </summary>
    void Awake() {
        Singleton<AllListeners>.Instance.Add<IStash>(Singleton<AllListeners>.Instance.stashListeners, this);
    }
    #endregion

    #region Create Player

    public void createUserPlayer() {
        // The null check makes this a no-op when an avatar already exists. The model-change
        // methods therefore destroy the avatar and null the reference first, so a new one gets
        // built. The loading-screen calls at the end run in either case.
        if (mZone.userAvatar == null) {
            var playerPrefab = mZone.playerMalePrefab;
            int avatarModelType = Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserStats.AvatarModel;
            string urlAssetsPlayer = Singleton<DashboardManager>.Instance.dashboardInfo.AssetBundleData.PlayerAvatarURL;
            // Picks the prefab and skin bundle for the stored model. When the stored PlayerId
            // contains the other model's letter, it is replaced with a default ID. That way the
            // asset name looked up below is taken from the bundle that was actually chosen.
            if (avatarModelType == (int)AvatarModel.FEMALE) {
                playerPrefab = mZone.playerFemalePrefab;
                urlAssetsPlayer = Singleton<DashboardManager>.Instance.dashboardInfo.AssetBundleData.PlayerFemaleAvatarURL;
                var _playerId = Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserStats.PlayerId;
                if (_playerId.Contains("M")) {
                    Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserStats.PlayerId = "PF_0";
                }
            }
            else if (avatarModelType == (int)AvatarModel.MALE) {
				var _playerId =Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserStats.PlayerId;
				if (_playerId.Contains("F")) {
					Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserStats.PlayerId = "PM_0";
				}
			}
            var playerId = Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserStats.PlayerId;
            Texture skinPlayerTexture = null;
			// Any exception from fetching the bundle or loading the asset is swallowed, leaving
			// skinPlayerTexture null. The avatar is still created, and the skin step further down
			// is skipped.
			try
			{
				var assetBundlePlayer = Singleton<AssetBundleManager>.Instance.getAssetBundle(urlAssetsPlayer);
				skinPlayerTexture = assetBundlePlayer.LoadAsset<Texture>(Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserStats.PlayerId);
			}
			catch (System.Exception)
			{
			}
			// Spawns at a fixed court point; callers that rebuild the avatar restore the old
			// position and rotation afterwards. The new avatar is always added to team 1 and
			// marked P1 here. setCorrectTeams moves it when the user plays as P2.
			GameObject userTargetPrefab = Instantiate(playerPrefab, new Vector3(-5f, 0f, 16f), Quaternion.identity) as GameObject;
            mZone.playersTeam1.Add(userTargetPrefab);
            mZone.userAvatar = userTargetPrefab;
            userTargetPrefab.transform.SetParent(mZone.team1);
            mZone.userZone = mZone.userAvatar.GetComponent<PlayerAvatarZone>();
            PlayerAvatarZone pAV = mZone.userAvatar.GetComponent<PlayerAvatarZone>();
            // Takes the avatar out of UI mode, makes it the controlled player, and turns it to
            // face the main camera.
            pAV.playerAnimatorController.setInUiBool(false);
            pAV.avatarInputController.setCurrentPlayer(true);
            pAV.playerTransformController.setRotationTarget(UnityEngine.Camera.main.transform);
            pAV.playerTransformController.setPlayerShouldFaceTargetBool(true);
            pAV.mpPlayerId = MP_PlayerID.P1;

            if (skinPlayerTexture != null)
            {
                C.assignGearTextureToMaterial(pAV.myRenderer.sharedMaterials, "Body", skinPlayerTexture);
                pAV.myEyes.material.mainTexture = skinPlayerTexture;
				// Only the female model has the extra bottom-eye renderer, so it is skinned only
				// in that case.
				if(avatarModelType == (int)AvatarModel.FEMALE)
				{
					pAV.myEyesBottomForFemale.material.mainTexture = skinPlayerTexture;
                }
            }
        }
        // Runs even when the avatar already existed, so every call marks the player as loaded and
        // hides the loading screen.
        Singleton<UIManager>.Instance.PlayerLoaded = true;
        Singleton<UIManager>.Instance.HideLoadingScreen();
    }

    public void createAiPlayer() {
        // Same guard as createUserPlayer: a rival is built only when aiAvatar is null. The prefab
        // follows rivalAvatarModel, so that field must be set before this call.
        if (mZone.aiAvatar == null) {
            var playerPrefab2 = mZone.playerMaleAiPrefab;
            if (rivalAvatarModel == AvatarModel.FEMALE) {
                playerPrefab2 = mZone.playerFemaleAiPrefab;
            }
            // The rival spawns at the world origin under team 2 as P2. It also faces the main
            // camera, and its dribble ball is hidden through hideDribbleBall(0.2f).
            var aiTargetPrefab = Instantiate(playerPrefab2, Vector3.zero, Quaternion.identity) as GameObject;
            mZone.playersTeam2.Add(aiTargetPrefab);
            mZone.aiAvatar = aiTargetPrefab;
            aiTargetPrefab.transform.SetParent(mZone.team2);
            mZone.aiZone = mZone.aiAvatar.GetComponent<PlayerAvatarZone>();
            PlayerAvatarZone pAV = mZone.aiAvatar.GetComponent<PlayerAvatarZone>();
            pAV.playerAnimatorController.setInUiBool(false);
            pAV.playerTransformController.setRotationTarget(UnityEngine.Camera.main.transform);
            pAV.playerTransformController.setPlayerShouldFaceTargetBool(true);
            pAV.avatarInputController.setCurrentPlayer(true);
            pAV.ballDribble.hideDribbleBall(0.2f);
            pAV.mpPlayerId = MP_PlayerID.P2;
        }
    }
    #endregion


    public void changeAvaterModel(AvatarModel modelType) {
        int currAvtModelType = Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserStats.AvatarModel;
        // Only acts when the requested model differs from the one stored in UserStats. Picking the
        // current model again leaves the avatar untouched.
        if ((AvatarModel)currAvtModelType != modelType) {
            var oldPosition = mZone.userAvatar.transform.position;
            var oldRotation = mZone.userAvatar.transform.rotation;
            // Object.Destroy is deferred to the end of the frame, so nulling the reference is what
            // lets createUserPlayer build the replacement. The stored model is updated before the
            // rebuild, because createUserPlayer reads it to pick the prefab and bundle.
            Object.Destroy(mZone.userAvatar);
            mZone.userAvatar = null;
            Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserStats.AvatarModel = (int)modelType;
            Singleton<EnvironmentManager>.Instance.mZone.stashItemManager.showPlayer();
            createUserPlayer();
            // createUserPlayer always adds the new avatar to team 1, and the destroyed one may
            // still be listed. setCorrectTeams clears both lists and re-parents the avatars by
            // player ID.
            setCorrectTeams();

            // restore position and rotation
            mZone.userAvatar.transform.position = oldPosition;
            mZone.userAvatar.transform.rotation = oldRotation;
            // Puts the rebuilt avatar back into UI mode, which createUserPlayer had turned off. It
            // also disables input and reapplies gear and ball textures to the new model.
            mZone.userAvatar.GetComponent<PlayerAvatarZone>().playerAnimatorController.setInUiBool(true);
            disableUserInput();
            BManager<GameManager>.Instance.setGearAndBallTextures();
        }
    }

    public void changeAvatarModelForNewAccount() {
        var oldPosition = mZone.userAvatar.transform.position;
        Object.Destroy(mZone.userAvatar);
        mZone.userAvatar = null;
        // Empties the team 1 list along with destroying the avatar, so the stale reference does
        // not linger. Rebuilding is left to the GameManager's PROFILE_CHANGE challenge flow.
        mZone.playersTeam1.Clear();
        BManager<GameManager>.Instance.onChallengeSelect(Challenge.PROFILE_CHANGE);
        BManager<GameManager>.Instance.setGearAndBallTextures();
    }

    public void changeAvatarModelForRival(AvatarModel modelType) {
        // Mirrors changeAvaterModel for the rival. rivalAvatarModel is updated before
        // createAiPlayer because it selects the prefab. The old position and rotation are then
        // restored, and UI mode is switched back on.
        if (rivalAvatarModel != modelType) {
            var oldPosition = mZone.aiAvatar.transform.position;
            var oldRotation = mZone.aiAvatar.transform.rotation;
            Object.Destroy(mZone.aiAvatar);
            mZone.aiAvatar = null;
            rivalAvatarModel = modelType;
            createAiPlayer();
            setCorrectTeams();

            // restore position and rotation
            mZone.aiAvatar.transform.position = oldPosition;
            mZone.aiAvatar.transform.rotation = oldRotation;
            mZone.aiAvatar.GetComponent<PlayerAvatarZone>().playerAnimatorController.setInUiBool(true);
        }
    }
    
    #region Rival Skin/Gear Texture

    /// <summary>
    /// Gives the rival a random skin and random gear, all taken from the university identified by
    /// RivalData.UN. Textures that are not yet available may arrive later through downloads started
    /// here.
    /// </summary>
    public IEnumerator setRivalGearTextures_AI()
    {
        applyAvatarSkinTexture(true);
        isCasualGearRival = false;
        rivalUnivAssetBundleAvailable = false;
        AssetBundle univBundle = null;
        AssetBundle casualBundle = null;
        rivalJerseyTexture = null;
        rivalShortsTexture = null;
        rivalShoesTexture = null;
        // Resolves the university bundle URL from the rival's university data. It first asks the
        // AssetBundleManager for an already loaded bundle, then waits one frame.
        int arrayId = Singleton<EnvironmentManager>.Instance.getUnivData<int>(univDataRetType.univBundleId, 
            Singleton<RivalData>.Instance.UN);
        string urlAssetsUniv = Singleton<DashboardManager>.Instance.dashboardInfo.AssetBundleData.
            getUniversityBundleURL(arrayId);
        univBundle = Singleton<AssetBundleManager>.Instance.getAssetBundle(urlAssetsUniv);
        yield return new WaitForEndOfFrame();
        // Falls back to Unity's cache-or-download loader with the manager's version number,
        // polling each frame until done. This is attempted only when the manager reports that the
        // bundle exists. On a load error, univBundle stays null and the file path below is used
        // instead.
        if (univBundle == null)
        {
            bool bundleExist = Singleton<AssetBundleManager>.Instance.checkBundleExist(urlAssetsUniv);
            if (bundleExist)
            {
                int version = Singleton<AssetBundleManager>.Instance.getVersion(urlAssetsUniv);
                string absoluteURL = Singleton<AssetBundleManager>.Instance.getAbsoluteURL(urlAssetsUniv);
                WWW www_asset = WWW.LoadFromCacheOrDownload(absoluteURL, version);
                while (!www_asset.isDone)
                {
                    yield return 0;
                }
                if (www_asset.error == null)
                {
                    univBundle = www_asset.assetBundle;
                }
            }
        }
        if (univBundle != null)
        {
            rivalUnivAssetBundleAvailable = true;
        }
        // Fallback gear ID used when a randomly chosen ID has no texture in the university bundle.
        // getRandomGear can itself produce this value.
        string lowerVal = "1000C";

        // Each slot gets its own roll, so jersey, shorts and shoes can carry different IDs. The
        // IDs are stored on RivalData, and the file names and download URLs below are built from
        // them.
        Singleton<RivalData>.Instance.J_Id = getRandomGear();
        Singleton<RivalData>.Instance.P_Id = getRandomGear();
        Singleton<RivalData>.Instance.S_Id = getRandomGear();

        // With the bundle, a missing texture is retried once with the fallback ID, and the
        // fallback is stored on RivalData. Without the bundle, the cached PNG named UN + "_J" + id
        // is read from the gear folder. If that is absent, a download is started, and it will
        // apply the texture when it finishes.
        if (rivalUnivAssetBundleAvailable)
        {
            rivalJerseyTexture = returnTexture(univBundle, "J", Singleton<RivalData>.Instance.J_Id, GearType.University);
            if (rivalJerseyTexture == null)
            {
                Singleton<RivalData>.Instance.J_Id = lowerVal;
                rivalJerseyTexture = returnTexture(univBundle, "J", Singleton<RivalData>.Instance.J_Id, GearType.University);
            }
        }
        else
        {
            rivalJerseyTexture = loadTextureFromPath(GameConstants.gearStorageFolderPath + "J",
                Singleton<RivalData>.Instance.UN + "_J" + Singleton<RivalData>.Instance.J_Id + ".png", 512, 512);
            if (rivalJerseyTexture == null)
            {
                // The download runs as its own coroutine and is not awaited. Its 4-second timeout
                // is counted down by frame time, and on success it saves the file and applies the
                // texture. Until then rivalJerseyTexture stays null, which applyTexturesToRival
                // ignores.
                StartCoroutine(downloadResourceAndSaveToFolder(GameConstants.gearStorageFolderPath + "J",
                    "J", APIConst.GEAR_URL + "J/" + Singleton<RivalData>.Instance.UN + "_J" + Singleton<RivalData>.Instance.J_Id
                    + ".png", 512, 512, downloadItemType.GEAR, 4f));
            }
        }

        if (rivalUnivAssetBundleAvailable)
        {
            rivalShortsTexture = returnTexture(univBundle, "P", Singleton<RivalData>.Instance.P_Id, GearType.University);
            if (rivalShortsTexture == null)
            {
                Singleton<RivalData>.Instance.P_Id = lowerVal;
                rivalShortsTexture = returnTexture(univBundle, "P", Singleton<RivalData>.Instance.P_Id, GearType.University);
            }
        }
        else
        {
            rivalShortsTexture = loadTextureFromPath(GameConstants.gearStorageFolderPath + "P",
                Singleton<RivalData>.Instance.UN + "_P" + Singleton<RivalData>.Instance.P_Id + ".png", 512, 512);
            if (rivalShortsTexture == null)
            {
                StartCoroutine(downloadResourceAndSaveToFolder(GameConstants.gearStorageFolderPath + "P",
                    "P", APIConst.GEAR_URL + "P/" + Singleton<RivalData>.Instance.UN + "_P" + Singleton<RivalData>.Instance.P_Id
                    + ".png", 512, 512, downloadItemType.GEAR, 4f));
            }
        }

        if (rivalUnivAssetBundleAvailable)
        {
            rivalShoesTexture = returnTexture(univBundle, "S", Singleton<RivalData>.Instance.S_Id, GearType.University);
            if (rivalShoesTexture == null)
            {
                Singleton<RivalData>.Instance.S_Id = lowerVal;
                rivalShoesTexture = returnTexture(univBundle, "S", Singleton<RivalData>.Instance.S_Id, GearType.University);
            }
        }
        else
        {
            // Shoes use 256x256 textures and a 5-second download timeout; jersey and shorts use
            // 512x512 and 4 seconds.
            rivalShoesTexture = loadTextureFromPath(GameConstants.gearStorageFolderPath + "S",
                Singleton<RivalData>.Instance.UN + "_S" + Singleton<RivalData>.Instance.S_Id + ".png", 256, 256);
            if (rivalShoesTexture == null)
            {
                StartCoroutine(downloadResourceAndSaveToFolder(GameConstants.gearStorageFolderPath + "S",
                    "S", APIConst.GEAR_URL + "S/" + Singleton<RivalData>.Instance.UN + "_S" + Singleton<RivalData>.Instance.S_Id
                    + ".png", 256, 256, downloadItemType.GEAR, 5f));
            }
        }
        // Null textures are skipped inside applyTexturesToRival, so slots still downloading keep
        // their current material texture until the download applies theirs.
        applyTexturesToRival(rivalJerseyTexture, "J");
        applyTexturesToRival(rivalShoesTexture, "S");
        applyTexturesToRival(rivalShortsTexture, "P");
        yield break;
    }

    /// <summary>
    /// Random.Range with int arguments excludes its maximum. The letter roll is therefore 0 to 2,
    /// and the numbers run 1000 to 1003 for "C", 1000 to 1002 for "R" and 1000 to 1001 for "E",
    /// nine IDs in all. Example: a letter roll of 1 and a number roll of 1002 give "1002R".
    /// </summary>
    private string getRandomGear() {
        int ran = (int)Random.Range(0, 3);
        var retVal = string.Empty;
        if (ran == 0) {
            retVal = Random.Range(1000, 1004) + "C";
        }else if (ran == 1) {
            retVal = Random.Range(1000, 1003) + "R";
        }else if(ran == 2) {
            retVal = Random.Range(1000, 1002) + "E";
        }
        return retVal;
    }

    /// <summary>
    /// Applies the rival's stored skin and stored gear IDs, instead of random ones, to the rival
    /// avatar. Each slot is read from either the university bundle or the casual gear bundle.
    /// </summary>
    public IEnumerator setRivalGearTextures()
    {
        isCasualGearRival = false;
        rivalUnivAssetBundleAvailable = false;
        AssetBundle univBundle = null;
        AssetBundle casualBundle = null;
        rivalJerseyTexture = null;
        rivalShortsTexture = null;
        rivalShoesTexture = null;
        bool isJerseyOfUniv = false;
        bool isShortsOfUniv = false;
        bool areShoesOfUniv = false;
        // An ID longer than two characters is treated as university gear; anything shorter is
        // loaded from the casual bundle. For example, "1000C" (length 5) is university, while a
        // two-character ID is casual.
        if (Singleton<RivalData>.Instance.J_Id.Length > 2)
        {
            isJerseyOfUniv = true;
        }
        if (Singleton<RivalData>.Instance.P_Id.Length > 2)
        {
            isShortsOfUniv = true;
        }
        if (Singleton<RivalData>.Instance.S_Id.Length > 2)
        {
            areShoesOfUniv = true;
        }
		applyAvatarSkinTexture(false);
		// The university bundle is fetched only if at least one slot needs it, using the same
		// manager-then-cache-or-download path as the random variant.
		if (isJerseyOfUniv || isShortsOfUniv || areShoesOfUniv)
        {
            int arrayId = Singleton<EnvironmentManager>.Instance.getUnivData<int>
                (univDataRetType.univBundleId, Singleton<RivalData>.Instance.UN);
            string urlAssetsUniv = Singleton<DashboardManager>.Instance.dashboardInfo.AssetBundleData.
                getUniversityBundleURL(arrayId);
            univBundle = Singleton<AssetBundleManager>.Instance.getAssetBundle(urlAssetsUniv);
            yield return new WaitForEndOfFrame();
            if (univBundle == null)
            {
                bool bundleExist = Singleton<AssetBundleManager>.Instance.checkBundleExist(urlAssetsUniv);
                if (bundleExist)
                {
                    int version = Singleton<AssetBundleManager>.Instance.getVersion(urlAssetsUniv);
                    string absoluteURL = Singleton<AssetBundleManager>.Instance.getAbsoluteURL(urlAssetsUniv);
                    WWW www_asset = WWW.LoadFromCacheOrDownload(absoluteURL, version);
                    while (!www_asset.isDone)
                    {
                        yield return 0;
                    }
                    if (www_asset.error == null)
                    {
                        univBundle = www_asset.assetBundle;
                    }
                }
            }
        }
        if (univBundle != null)
        {
            rivalUnivAssetBundleAvailable = true;
        }
        // The casual bundle is loaded when any slot is casual, followed by two end-of-frame waits
        // before textures are read from it.
        if (!isJerseyOfUniv || !isShortsOfUniv || !areShoesOfUniv)
        {
            casualBundle = loadCasualGearBundle();
            yield return new WaitForEndOfFrame();
            yield return new WaitForEndOfFrame();
        }
        // University slots follow the bundle, cache, then download path, with no fallback-ID
        // retry. Casual slots look up the bare symbol plus ID in the casual bundle, without the UN
        // prefix.
        if (isJerseyOfUniv)
        {
            if (rivalUnivAssetBundleAvailable)
            {
                rivalJerseyTexture = returnTexture(univBundle, "J", Singleton<RivalData>.Instance.J_Id, GearType.University);
            }
            else
            {
                rivalJerseyTexture = loadTextureFromPath(GameConstants.gearStorageFolderPath + "J",
                    Singleton<RivalData>.Instance.UN + "_J" + Singleton<RivalData>.Instance.J_Id + ".png", 512, 512);
                if (rivalJerseyTexture == null)
                {
                    StartCoroutine(downloadResourceAndSaveToFolder(GameConstants.gearStorageFolderPath + "J",
                        "J", APIConst.GEAR_URL + "J/" + Singleton<RivalData>.Instance.UN + "_J" + Singleton<RivalData>.Instance.J_Id
                        + ".png", 512, 512, downloadItemType.GEAR, 4f));
                }
            }
        }
        else
        {
            rivalJerseyTexture = returnTexture(casualBundle, "J", Singleton<RivalData>.Instance.J_Id, GearType.Casual);
        }

        if (isShortsOfUniv)
        {
            if (rivalUnivAssetBundleAvailable)
            {
                rivalShortsTexture = returnTexture(univBundle, "P", Singleton<RivalData>.Instance.P_Id, GearType.University);
            }
            else
            {
                rivalShortsTexture = loadTextureFromPath(GameConstants.gearStorageFolderPath + "P",
                    Singleton<RivalData>.Instance.UN + "_P" + Singleton<RivalData>.Instance.P_Id + ".png", 512, 512);
                if (rivalShortsTexture == null)
                {
                    StartCoroutine(downloadResourceAndSaveToFolder(GameConstants.gearStorageFolderPath + "P",
                        "P", APIConst.GEAR_URL + "P/" + Singleton<RivalData>.Instance.UN + "_P" + Singleton<RivalData>.Instance.P_Id
                        + ".png", 512, 512, downloadItemType.GEAR, 4f));
                }
            }
        }
        else
        {
            rivalShortsTexture = returnTexture(casualBundle, "P", Singleton<RivalData>.Instance.P_Id, GearType.Casual);
        }

        if (areShoesOfUniv)
        {
            if (rivalUnivAssetBundleAvailable)
            {
                rivalShoesTexture = returnTexture(univBundle, "S", Singleton<RivalData>.Instance.S_Id, GearType.University);
            }
            else
            {
                rivalShoesTexture = loadTextureFromPath(GameConstants.gearStorageFolderPath + "S",
                    Singleton<RivalData>.Instance.UN + "_S" + Singleton<RivalData>.Instance.S_Id + ".png", 256, 256);
                if (rivalShoesTexture == null)
                {
                    StartCoroutine(downloadResourceAndSaveToFolder(GameConstants.gearStorageFolderPath + "S",
                        "S", APIConst.GEAR_URL + "S/" + Singleton<RivalData>.Instance.UN + "_S" + Singleton<RivalData>.Instance.S_Id
                        + ".png", 256, 256, downloadItemType.GEAR, 5f));
                }
            }
        }
        else
        {
            rivalShoesTexture = returnTexture(casualBundle, "S", Singleton<RivalData>.Instance.S_Id, GearType.Casual);
        }
        applyTexturesToRival(rivalJerseyTexture, "J");
        applyTexturesToRival(rivalShoesTexture, "S");
        applyTexturesToRival(rivalShortsTexture, "P");
        yield break;
    }

    /// <summary>
    /// Single point where a rival gear texture reaches the rival's materials, and it is also the
    /// download coroutine's callback target. The texture is stored in the matching field and given
    /// to the named material slot: "J" to Top, "P" to Shorts, "S" to shoes. A null texture or any
    /// other symbol changes nothing.
    /// </summary>
    public void applyTexturesToRival(Texture tex, string type)
    {
        if (tex == null)
        {
            return;
        }
        switch (type)
        {
            case "J":
                rivalJerseyTexture = tex;
                C.assignGearTextureToMaterial(mZone.aiZone.myRenderer.sharedMaterials, "Top", tex);
                break;
            case "P":
                rivalShortsTexture = tex;
                C.assignGearTextureToMaterial(mZone.aiZone.myRenderer.sharedMaterials, "Shorts", tex);
                break;
            case "S":
                rivalShoesTexture = tex;
                C.assignGearTextureToMaterial(mZone.aiZone.myRenderer.sharedMaterials, "shoes", tex);
                break;
        }
    }

    /// <summary>
    /// Builds the asset name from the gear type. University gear is UN + "_" + symbol + id, casual
    /// gear is symbol + id. For example, symbol "P" with id "1001R" gives "P1001R" in the casual
    /// bundle. Any other GearType looks up an empty name.
    /// </summary>
    private Texture returnTexture(AssetBundle gearBundle, string symbol, string id, GearType itemType)
    {
        var retVal = string.Empty;
        if (itemType == GearType.University)
        {
            retVal = Singleton<RivalData>.Instance.UN + "_" + symbol + id;
        }
        else if (itemType == GearType.Casual)
        {
            retVal = symbol + id;
        }
        return gearBundle.LoadAsset<Texture>(retVal); ;
    }

    private AssetBundle loadCasualGearBundle()
    {
        // Returns whatever the AssetBundleManager currently holds for the casual gear URL; no
        // download is attempted here.
        return Singleton<AssetBundleManager>.Instance.getAssetBundle(Singleton<DashboardManager>.Instance.dashboardInfo.
            AssetBundleData.gearsURL.CasualGearsURL);
    }

    /// <summary>
    /// The rival's skin comes from getAvatar, either a random skin or the one stored on RivalData.
    /// It is given to the body material and the eyes, and also to the bottom eyes when
    /// rivalAvatarModel is female.
    /// </summary>
    void applyAvatarSkinTexture(bool isSkinTextureRandom)
    {
        Texture skinTexture = getAvatar(isSkinTextureRandom);
        C.assignGearTextureToMaterial(mZone.aiZone.myRenderer.materials, "Body", skinTexture);
        mZone.aiZone.myEyes.material.mainTexture = skinTexture;
        if (rivalAvatarModel == AvatarModel.FEMALE) {
            mZone.aiZone.myEyesBottomForFemale.material.mainTexture = skinTexture;
        }
    }

    /// <summary>
    /// Dresses the rival in random casual gear and a random skin. Items that match the user's
    /// selected jersey, shorts, shoes or PlayerId are re-rolled. Any exception inside the block is
    /// swallowed, and the remaining steps are skipped.
    /// </summary>
    public void setAIPlayerAndGears() {

        PlayerAvatarZone aiPlayerZone = mZone.aiZone;
        try
        {
            applyAvatarSkinTexture(true);
            AssetBundle gearBundle = Singleton<AssetBundleManager>.Instance.getAssetBundle(Singleton<DashboardManager>.Instance.dashboardInfo.
               AssetBundleData.gearsURL.CasualGearsURL);
            Texture[] allGears = gearBundle.LoadAllAssets<Texture>();
            ProfileData.myStash stash = Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.MyStash;
            // Each slot array has fixed room for 20 textures. Array.Resize then trims it to the
            // number actually found.
            Texture[] myJersies = new Texture[20];
            Texture[] myShorts = new Texture[20];
            Texture[] myShoes = new Texture[20];
            int i_J = 0, i_P = 0, i_S = 0;
            foreach (Texture t in allGears)
            {
                // A texture counts as gear only if its name does not end in "s". The checks run J,
                // then S, then P, so a name holding more than one of these letters lands in the
                // first matching slot.
                if (t.name.Contains("J") && t.name.Substring(t.name.Length - 1) != "s")
                {
                    myJersies[i_J] = t;
                    i_J++;
                }
                else if (t.name.Contains("S") && t.name.Substring(t.name.Length - 1) != "s")
                {
                    myShoes[i_S] = t;
                    i_S++;
                }
                else if (t.name.Contains("P") && t.name.Substring(t.name.Length - 1) != "s")
                {
                    myShorts[i_P] = t;
                    i_P++;
                }
            }

            System.Array.Resize(ref myJersies, i_J);
            System.Array.Resize(ref myShorts, i_P);
            System.Array.Resize(ref myShoes, i_S);
            // Each getter picks a random texture whose name differs from the user's selected ID.
            // With zero or one candidate it returns null, and that null is passed on to the
            // material slot.
            Texture myShoe = getShoe(myShoes);
            C.assignGearTextureToMaterial(aiPlayerZone.myRenderer.sharedMaterials, "shoes", myShoe);

            Texture myJersey = getJersey(myJersies);
            C.assignGearTextureToMaterial(aiPlayerZone.myRenderer.sharedMaterials, "Top", myJersey);

            Texture myShort = getShort(myShorts);
            C.assignGearTextureToMaterial(aiPlayerZone.myRenderer.sharedMaterials, "Shorts", myShort);
        }
        catch (System.Exception)
        {
        }
    }

    public Texture getAvatar(bool isRandom)
    {
        var avatarURL = Singleton<DashboardManager>.Instance.dashboardInfo.AssetBundleData.PlayerAvatarURL;
        // The bundle is chosen by RivalData.AVATAR, while applyAvatarSkinTexture decides the
        // female bottom eyes from rivalAvatarModel.
        if (Singleton<RivalData>.Instance.AVATAR == (int)AvatarModel.FEMALE) {
            avatarURL = Singleton<DashboardManager>.Instance.dashboardInfo.AssetBundleData.PlayerFemaleAvatarURL;
        }

        AssetBundle playerBundle = Singleton<AssetBundleManager>.Instance.getAssetBundle(avatarURL);
        // The random branch excludes the texture named like the user's PlayerId, so the rival does
        // not share the user's skin. The other branch loads the skin named by RivalData.SKIN.
        if (isRandom)
        {
            Texture[] allPlayerTextures = playerBundle.LoadAllAssets<Texture>();
            string myPlayerId = Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserStats.PlayerId;
            Texture myJersey = getRandomTexture(allPlayerTextures, myPlayerId, 0, allPlayerTextures.Length);
            return myJersey;
        }
        else
        {
            var k = Singleton<RivalData>.Instance.SKIN;
            Texture _texture = playerBundle.LoadAsset<Texture>(k);
            return _texture;
        }
    }

    /// <summary>
    /// The user's selected jersey ID is passed as the excluded name, so a random pick never equals
    /// it. getShort and getShoe do the same with the shorts and shoes IDs.
    /// </summary>
    public Texture getJersey(Texture[] jerseies)
    {
        var myJersey = default(Texture);
        string jerseyId = Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserStats.SelectedJerseyId;
        myJersey = getRandomTexture(jerseies, jerseyId, 0, jerseies.Length);
        return myJersey;
    }

    public Texture getShort(Texture[] shorts)
    {
        var myShort = default(Texture);
        string shortId = Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserStats.SelectedShortsId;
        myShort = getRandomTexture(shorts, shortId, 0, shorts.Length);
        return myShort;
    }

    public Texture getShoe(Texture[] shoes)
    {
        var myShoe = default(Texture);
        string shoeId = Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserStats.SelectedShoesId;
        myShoe = getRandomTexture(shoes, shoeId, 0, shoes.Length);
        return myShoe;
    }

    /// <summary>
    /// Picks a random index in [lower, upper) and re-rolls recursively while the picked name equals
    /// key. Example: three textures with the key at index 1, where a roll of 1 triggers another
    /// roll until 0 or 2 comes up. When upper is 1 or less, it returns null instead of picking.
    /// </summary>
    private Texture getRandomTexture(Texture[] texture, string key, int lower, int upper) {
        if (upper > 1) {
            int i = Random.Range(lower, upper);
            var k = texture[i];
            if (k.name.CompareTo(key) == 0) {
                k = getRandomTexture(texture, key, lower, upper);
            }
            return k;
        }
        return null;
    }

    #endregion
    /// <summary>
    /// Changes the position of the avatars to have PlayerAvatarZone at team 1 the
    /// avatar that corresponds to MP_PlayerID
    /// </summary>
    public void setCorrectTeams() {
        // Both avatars must exist. Each branch sets the player ID and animator player number on
        // both avatars, re-parents them, and resets each team list to exactly one avatar. Any
        // stale or destroyed entries left by createUserPlayer or createAiPlayer are dropped.
        if (BManager<GameManager>.Instance.getPlayerID() == MP_PlayerID.P1) {
            // set userAvatar to t1
            mZone.userAvatar.GetComponent<PlayerAvatarZone>().mpPlayerId = MP_PlayerID.P1;
            mZone.userAvatar.GetComponent<PlayerAvatarZone>().playerAnimatorController.setPlayerNumberAnimatorParameter(1);
            mZone.userAvatar.transform.SetParent(mZone.team1);
            mZone.aiAvatar.GetComponent<PlayerAvatarZone>().mpPlayerId = MP_PlayerID.P2;
            mZone.aiAvatar.GetComponent<PlayerAvatarZone>().playerAnimatorController.setPlayerNumberAnimatorParameter(2);
            mZone.aiAvatar.transform.SetParent(mZone.team2);
            
            mZone.playersTeam1.Clear();
            mZone.playersTeam1.Add(mZone.userAvatar);
            mZone.playersTeam2.Clear();
            mZone.playersTeam2.Add(mZone.aiAvatar);
        }
        else {
            // set userAvatar to t2
            mZone.userAvatar.GetComponent<PlayerAvatarZone>().mpPlayerId = MP_PlayerID.P2;
            mZone.userAvatar.GetComponent<PlayerAvatarZone>().playerAnimatorController.setPlayerNumberAnimatorParameter(2);
            mZone.userAvatar.transform.SetParent(mZone.team2);
            mZone.aiAvatar.GetComponent<PlayerAvatarZone>().mpPlayerId = MP_PlayerID.P1;
            mZone.aiAvatar.GetComponent<PlayerAvatarZone>().playerAnimatorController.setPlayerNumberAnimatorParameter(1);
            mZone.aiAvatar.transform.SetParent(mZone.team1);
            
            mZone.playersTeam1.Clear();
            mZone.playersTeam1.Add(mZone.aiAvatar);
            mZone.playersTeam2.Clear();
            mZone.playersTeam2.Add(mZone.userAvatar);
        }
    }

    public void openLocker (bool status) {
        
    }

    public void openMiniGame() {
        
    }

    public void showItem(GearItemType type) {
        
    }

    public void showBags(string bagString, int slotIndex = -1) {
        
    }

    /// <summary>
    /// Skins the user's body and eyes with the chosen texture, plus the bottom eyes for the female
    /// model. The texture's name is stored as PlayerId, which createUserPlayer later loads from the
    /// skin bundle and getAvatar excludes from rival picks.
    /// </summary>
    public void selectPlayer(Texture texture, int id) {
        PlayerAvatarZone pAV = mZone.userAvatar.GetComponent<PlayerAvatarZone>();
        C.assignGearTextureToMaterial(pAV.myRenderer.sharedMaterials, "Body", texture);
        pAV.myEyes.material.mainTexture = texture;
        int avatarModelType = Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserStats.AvatarModel;
        if (avatarModelType == (int)AvatarModel.FEMALE) {
            pAV.myEyesBottomForFemale.material.mainTexture = texture;
        }
        Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserStats.PlayerId = texture.name;
    }

    /// <summary>
    /// Apart from balls, each gear choice also stores the texture name as the selected ID. The
    /// rival gear pickers read those IDs to avoid the user's items. Balls only change the dribble
    /// ball's material and store nothing.
    /// </summary>
    public void selectedItem(Texture texture, GearItemType type)
    {
        PlayerAvatarZone pAV = mZone.userAvatar.GetComponent<PlayerAvatarZone>();

        switch (type)
        {
            case GearItemType.JERSEY:
                C.assignGearTextureToMaterial(pAV.myRenderer.sharedMaterials, "Top", texture);
                Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserStats.SelectedJerseyId = texture.name;
                break;

            case GearItemType.BALLS:
                pAV.ballDribble.GetComponent<MeshRenderer>().material.mainTexture = texture;
                break;

            case GearItemType.SHOES:
                C.assignGearTextureToMaterial(pAV.myRenderer.sharedMaterials, "shoes", texture);
                Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserStats.SelectedShoesId = texture.name;
                break;

            case GearItemType.SHORTS:
                C.assignGearTextureToMaterial(pAV.myRenderer.sharedMaterials, "Shorts", texture);
                Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserStats.SelectedShortsId = texture.name;
                break;

        }
    }
    public void upgradeBall(int ballID, int upgradeCost, UnityAction<bool> action) {
        
    }
    #region Disable Game Input
    /// <summary>
    /// Goes to UI mode
    /// </summary>
    public void initializeScriptsForUi() {
        //User
        PlayerAvatarZone userPAV = mZone.userAvatar.GetComponent<PlayerAvatarZone>();
        // User side: stops animator and bot coroutines, disables joystick movement and global
        // input, turns the avatar to the camera, and fires the back-to-UI trigger.
        userPAV.playerAnimatorController.StopAllCoroutines();
        mZone.userAvatar.GetComponent<PlayerInputController>().setEnableMovement(false);
        Singleton<UserInput>.Instance.setAllowUserInput(false);

        PlayerAvatarZone userZone = mZone.userAvatar.GetComponent<PlayerAvatarZone>();
        userZone.playerTransformController.setRotationTarget(UnityEngine.Camera.main.transform);
        userZone.playerTransformController.setPlayerShouldFaceTargetBool(true);
        userZone.playerBotController.StopAllCoroutines();
        userZone.playerAnimatorController.setBackToUITrigger();
        userPAV.ballDribble.setDribbleBallOnFire(false);

        //Ai
        PlayerAvatarZone aiPAV = mZone.aiAvatar.GetComponent<PlayerAvatarZone>();
        // AI side: stops the AI, resets its action list and blocks further actions before turning
        // it to the camera. Shooting is left allowed at the end, even though user input is now
        // off.
        aiPAV.playerBotController.stopAi();
        aiPAV.playerBotController.setAiActionList();
        aiPAV.playerBotController.setActionAllowedBool(false);

        PlayerAvatarZone aiZone = mZone.aiAvatar.GetComponent<PlayerAvatarZone>();
        aiZone.playerTransformController.setRotationTarget(UnityEngine.Camera.main.transform);
        aiZone.playerTransformController.setPlayerShouldFaceTargetBool(true);
        aiZone.ballDribble.setDribbleBallOnFire(false);
        aiZone.playerAnimatorController.setBackToUITrigger();
        Singleton<UserInput>.Instance.canShoot = true;
    }
    #endregion

    #region Enable Game Input
    /// <summary>
    /// Initializes the user scripts find rival.
    /// </summary>
    public void initializeUserScriptsFindRival() {
        // Keeps the user out of UI mode, facing the camera with touch rotation off. Input is not
        // enabled here.
        PlayerAvatarZone pAZ = mZone.userAvatar.GetComponent<PlayerAvatarZone>();
        pAZ.playerAnimatorController.setInUiBool(false);
        PlayerBotController botController = pAZ.playerBotController;
        pAZ.playerTransformController.setRotationTarget(UnityEngine.Camera.main.transform);
        pAZ.playerTransformController.setPlayerShouldFaceTargetBool(true);
        pAZ.allowTouchRotation = false;
    }

    /// <summary>
    /// Initializes the user scripts for around task and world.
    /// </summary>
    public void initializeUserScriptsForAroundTheWorld(bool resetAnimator = false) {
        // Stops bot coroutines and resets the action list, then aims the user at the challenge's
        // hoop target and clears the no-rotate screen list. With resetAnimator, the back-to-UI
        // trigger fires before in-UI is switched off. Practice passes false and the tutorial
        // passes true.
        PlayerAvatarZone pAZ = mZone.userAvatar.GetComponent<PlayerAvatarZone>();
        PlayerBotController botController = pAZ.playerBotController;
        botController.StopAllCoroutines();
        botController.setAiActionList();
        pAZ.playerTransformController.setRotationTarget(
            BManager<ChallengeManager>.Instance.hoopShotTarget);
        pAZ.playerTransformController.setPlayerShouldFaceTargetBool(true);
        pAZ.playerTransformController.playerNoRotateScreens.Clear();
        if (resetAnimator) {
            pAZ.playerAnimatorController.setBackToUITrigger();
        }
        pAZ.playerAnimatorController.setInUiBool(false);
        pAZ.allowTouchRotation = false;
        pAZ.avatarInputController.setCurrentPlayer(true);
        Singleton<UserInput>.Instance.setAllowUserInput(true);
        Singleton<UserInput>.Instance.canShoot = true;
    }

    public void initializeAiScriptsForAroundTheWorld(int botLevel) {
        PlayerAvatarZone pAZ = mZone.aiAvatar.GetComponent<PlayerAvatarZone>();
        pAZ.playerAnimatorController.setInUiBool(false);
        pAZ.playerTransformController.setRotationTarget(BManager<ChallengeManager>.Instance.hoopShotTarget);
        pAZ.playerTransformController.setPlayerShouldFaceTargetBool(true);
        pAZ.playerTransformController.playerNoRotateScreens.Clear();
        pAZ.avatarInputController.setCurrentPlayer(true);
        PlayerBotController botController = mZone.aiAvatar.GetComponent<PlayerBotController>();

        // Actions are allowed in every game type. In a BOT game the method returns before the
        // action list is reset and the AI is started, so starting it is left to other code.
        botController.setActionAllowedBool(true);
        GameType gameType = BManager<GameManager>.Instance.getGameType();
        if (gameType == GameType.BOT)
        {
            return;
        }
        botController.setAiActionList();
        botController.startAi(0f);
    }

    public void initializeUserScriptsForPractice() {
        initializeUserScriptsForAroundTheWorld();
    }

    public void initializeUserScriptsForTutorial() {
        initializeUserScriptsForAroundTheWorld(true);
    }
    #endregion

    #region Smooth Movement
    public void moveUserToPosition(Vector3 position) {
        // Leaves UI mode for the run; the built-in completion callback switches UI mode back on
        // when the avatar arrives.
        mZone.userAvatar.GetComponent<PlayerAvatarZone>().playerAnimatorController.setInUiBool(false);
        mZone.userAvatar.GetComponent<PlayerAnimatorController>().autoRun(position,
            () => {
                mZone.userAvatar.GetComponent<PlayerAvatarZone>().playerAnimatorController.setInUiBool(true);
            });
    }

    public void moveAiToPosition(Vector3 position) {
        mZone.aiAvatar.GetComponent<PlayerAvatarZone>().playerAnimatorController.setInUiBool(false);
        mZone.aiAvatar.GetComponent<PlayerAnimatorController>().autoRun(position,
            () => {
                mZone.aiAvatar.GetComponent<PlayerAvatarZone>().playerAnimatorController.setInUiBool(true);
            });
    }

    /// <summary>
    /// The caller's callback replaces the built-in one, so UI mode stays off after arrival unless
    /// onComplete turns it back on.
    /// </summary>
    public void moveUserToPosition(Vector3 position, UnityAction onComplete) {
        mZone.userAvatar.GetComponent<PlayerAvatarZone>().playerAnimatorController.setInUiBool(false);
        mZone.userAvatar.GetComponent<PlayerAnimatorController>().autoRun(position, onComplete);
    }

    public void moveAiToPosition(Vector3 position, UnityAction onComplete) {
        mZone.aiAvatar.GetComponent<PlayerAvatarZone>().playerAnimatorController.setInUiBool(false);
        mZone.aiAvatar.GetComponent<PlayerAnimatorController>().autoRun(position, onComplete);
    }
    #endregion

    #region Smooth Movement Ui
    /// <summary>
    /// UI variants switch UI mode on before moving and use autoRunSmooth. The AI overload with a
    /// callback instead calls autoRun with a third argument of false.
    /// </summary>
    public void moveUserToPositionUi(Vector3 position) {
        mZone.userAvatar.GetComponent<PlayerAvatarZone>().playerAnimatorController.setInUiBool(true);
        mZone.userAvatar.GetComponent<PlayerAnimatorController>().autoRunSmooth(position,
            () => { });
    }

    public void moveUserToPositionUi(Vector3 position, UnityAction onComplete) {
        mZone.userAvatar.GetComponent<PlayerAvatarZone>().playerAnimatorController.setInUiBool(true);
        mZone.userAvatar.GetComponent<PlayerAnimatorController>().autoRunSmooth(position, onComplete);
    }

    public void moveAiToPositionUi(Vector3 position) {
        mZone.aiAvatar.GetComponent<PlayerAvatarZone>().playerAnimatorController.setInUiBool(true);
        mZone.aiAvatar.GetComponent<PlayerAnimatorController>().autoRunSmooth(position,
            () => { });
    }

    public void moveAiToPositionUi(Vector3 position, UnityAction onComplete) {
        mZone.aiAvatar.GetComponent<PlayerAvatarZone>().playerAnimatorController.setInUiBool(true);
        mZone.aiAvatar.GetComponent<PlayerAnimatorController>().autoRun(position, onComplete, false);
    }

    #endregion

    #region Player Input

    /// <summary>
    /// Disables both the avatar's own movement and the global user input. enableUserInput restores
    /// only the global input, while enableUserInputWithJoystick restores both.
    /// </summary>
    public void disableUserInput() {
        mZone.userAvatar.GetComponent<PlayerInputController>().setEnableMovement(false);
        Singleton<UserInput>.Instance.setAllowUserInput(false);
    }

    public void disableAiInput() {
        mZone.aiAvatar.GetComponent<PlayerBotController>().setActionAllowedBool(false);
    }

    public void enableUserInput() {
        // Input is re-enabled only while the NetworkInspector reports internet access. Otherwise
        // the call leaves input as it was.
        if (Singleton<NetworkInspector>.Instance.isInternetAvailable) {
            Singleton<UserInput>.Instance.setAllowUserInput(true);
        }
    }

    public void enableUserInputWithJoystick() {
        mZone.userAvatar.GetComponent<PlayerInputController>().setEnableMovement(true);
        Singleton<UserInput>.Instance.setAllowUserInput(true);
    }

    public void enableAiInput() {
        mZone.aiAvatar.GetComponent<PlayerBotController>().setActionAllowedBool(true);
    }
    #endregion


    #region Touch To Rotate

    public void setTouchToRotateAvatar(bool allowRotation) {
        mZone.userAvatar.GetComponent<PlayerAvatarZone>().allowTouchRotation = allowRotation;
    }
    #endregion

    public void beginRetrievingActionListFromServer() {
        // Delegates to the rival's bot controller; it requires aiAvatar to exist.
        mZone.aiAvatar.GetComponent<PlayerBotController>().loadActionListFromServer();
    }

    public void showGear() {
        
    }

    public void showBalls() {
        
    }

    public void showPlayer() {

    }

    #region Extras
    /// <summary>
    /// Saves the file under persistentDataPath/folderToSaveIn, creating the folder if needed, and
    /// skips the request when the file is already cached. The timeout is in seconds, decremented by
    /// each frame's deltaTime. An error or timeout ends the coroutine without writing anything.
    /// </summary>
    public static IEnumerator downloadResourceAndSaveToFolder(string folderToSaveIn, string geartype,
           string resourceUrl, int height, int width, downloadItemType itemType, float timeOut = 10) {
        resourceUrl = resourceUrl.Trim();
        string justFilename = System.IO.Path.GetFileName(resourceUrl);

        if (!System.IO.Directory.Exists(Application.persistentDataPath + "/" + folderToSaveIn)) {
            System.IO.Directory.CreateDirectory(Application.persistentDataPath + "/" + folderToSaveIn);
        }
        string fileToSave = Application.persistentDataPath + "/" + folderToSaveIn + "/" + justFilename;
        if (!System.IO.File.Exists(fileToSave)) {
            var www = new WWW(resourceUrl);

            while (!www.isDone && timeOut > 0) {
                timeOut -= Time.deltaTime;
                yield return null;
            }

            if (www.error != null || timeOut <= 0) {
                www = null;
                yield break;
            }

            else if (www.isDone) {
                // After saving, a gear download is decoded and applied to the rival through the
                // ChallengeManager's team manager. This happens only while isCasualGearRival is
                // false, and geartype picks the material slot.
                System.IO.File.WriteAllBytes(fileToSave, www.bytes);
                www = null;
                if (itemType == downloadItemType.GEAR) {
                    if (!isCasualGearRival) {
                        byte[] fileData = System.IO.File.ReadAllBytes(fileToSave);
                        Texture2D texture = new Texture2D(width, height);
                        texture.LoadImage(fileData);
                        BManager<ChallengeManager>.Instance.teamManager.applyTexturesToRival(texture, geartype);
                    }
                }
                yield break;
            }
            else {
                www = null;
                yield break;
            }
        }
    }

    /// <summary>
    /// Reads the cached PNG named after the last path segment of resourceUrl, or returns null when
    /// it is absent. Texture2D.LoadImage resizes the texture to the decoded image, so the given
    /// size is only a starting size.
    /// </summary>
    public static Texture loadTextureFromPath(string folderPathInPersistentDataPath, string resourceUrl, int height, int width) {
        resourceUrl = resourceUrl.Trim();
        string justFilename = System.IO.Path.GetFileName(resourceUrl);
        string path = Application.persistentDataPath + "/" + folderPathInPersistentDataPath + "/" + justFilename;
        if (System.IO.File.Exists(path)) {
            byte[] fileData = System.IO.File.ReadAllBytes(path);
            Texture2D texture = new Texture2D(width, height);
            texture.LoadImage(fileData);
            return texture;
        }
        return null;
    }
    #endregion
}
