/*
 * Applies university branding to the arena: it sets the court's common texture and tints the arena
 * materials in the university's color. What it picks depends on the current mode (tutorial,
 * first-time flow, March to Glory home or away, or normal play). It registers with the shared
 * court-texture and arena listener lists, so arena selection, arena load completion and court
 * texture change calls all reach it. Textures come from asset bundles or from a rival image cached
 * from storage. The colors come from the university data looked up in EnvironmentManager.
 */
using UnityEngine;
using System.Collections;
using com.quavovel.bball.play.data;
using com.quavovel.bball.play.model;
using System.Collections.Generic;
using com.quavovel.bball.api;
using com.quavovel.bball.data;

using com.quavovel.bball.listener;
using com.quavovel.bball.manager;
using com.quavovel.bball.util;
using com.quavovel.bball.play.component;
using com.quavovel.util;
using com.quavovel.bball.support;

using com.quavovel.games.football.model;
using com.quavovel.bball.play.model.roster;
using com.quavovel.bball.play.manager;

public class ArenaUniversityHandler:MonoBehaviour,IChangeCourtTextures,IArena
{

	/// <summary>
	/// Materials that receive the university's common court texture; those whose name contains
	/// "lambert5" also have their alpha toggled by tutorial state.
	/// </summary>
	public  Material[] commonMaterals;

	/// <summary>
	/// The basic and optional arrays for arenas 2 to 5 all receive one university color, since both
	/// color variables in changeCourtTextures are set from the same value.
	/// </summary>
	public Material[] arena2basicColorMaterials;

	public Material[] arena3basicColorMaterials;

	public Material[] arena4basicColorMaterials;

	public Material[] arena5basicColorMaterials;

	public Material[] arena2optionalColorMaterials;

	public Material[] arena3optionalColorMaterials;

	public Material[] arena4optionalColorMaterials;
	
	public Material[] arena5optionalColorMaterials;

	public Material stashBranding;

	public Material shopBranding;

	/// <summary>
	/// Set only when a March to Glory away match finishes loading; while it is null, away matches
	/// fall back to the player's own university texture.
	/// </summary>
	private Texture rivalUnivTexture = null;

	void Start () {
	}

	void Awake()
	{
	
		// Paired with the removals in OnDestroy so the listener lists never call back into a
		// destroyed component.
		Singleton<AllListeners>.Instance.Add<IChangeCourtTextures>(Singleton<AllListeners>.Instance.courtTexturesListener,this);
		Singleton<AllListeners>.Instance.Add<IArena>(Singleton<AllListeners>.Instance.arenaChangeListener,this);
	}

	void OnDestroy()
	{

		Singleton<AllListeners>.Instance.Remove<IChangeCourtTextures>(Singleton<AllListeners>.Instance.courtTexturesListener,this);
		Singleton<AllListeners>.Instance.Remove<IArena>(Singleton<AllListeners>.Instance.arenaChangeListener,this);
	}

	/// <summary>
	/// Chooses the texture and color by state: FTUE 1 uses the tutorial champion arena, March to
	/// Glory away matches use the rival's id, and every other case uses the player's selected id;
	/// any exception is logged rather than rethrown, so the remaining steps are skipped.
	/// </summary>
	public void changeCourtTextures(AssetBundle bundle)
	{
		try{
			// Nothing is changed when no university is selected, unless the tutorial is enabled.
			if(DashboardManager.Instance.dashboardInfo.UserProfileData.UserStats.selectedUniversityId.Trim().Length <= 0 && BManager<GameManager>.Instance.tutorialType != Tutorial.ENABLED)
				return;

			Color color1;
			Color color2;

			if(DashboardManager.Instance.dashboardInfo.UserProfileData.UserStats.FTUE == 1)
			{
				// The coroutine applies the texture only after the end of the frame, so the colors
				// below are set before the tutorial texture arrives.
				StartCoroutine(loadTutArenaTextureBundle());

				UniversityData tempUD = Singleton<EnvironmentManager>.Instance.getUnivData<UniversityData>(univDataRetType.univTutChampArena);


				color1 = tempUD.universityColor;
				color2 = tempUD.universityColor;
			}
			else
			{
				string universityID = DashboardManager.Instance.dashboardInfo.UserProfileData.UserStats.selectedUniversityId; 

				if(BManager<ChallengeManager>.Instance.aroundTheWorldRuleManager.mode == AroundTheWorldMode.MARCH_TO_GLORY)
				{
					if(isMarchToGloryAwayMatch())
					{
						universityID = Singleton<M2GManager>.Instance.m2gMapManager.m2gCurrentMatchProperties.RivalUniv;
					}
				}

				//*******************************temp solution

				string textureName = string.Empty;
				int lastPlayedArena  = DashboardManager.Instance.dashboardInfo.UserProfileData.UserStats.LastPlayedArena;
				// With LastPlayedArena 2 and id KENTUCKY the name is KENTUCKY_COMMON2; any other
				// combination, for example arena 3, gives KENTUCKY_COMMON.
				if(lastPlayedArena == 2 && universityID == "KENTUCKY")
				{
					textureName = universityID +"_COMMON2";
				}
				else
				{
					textureName = universityID +"_COMMON";
				}

				//*******************************temp solution

				if(BManager<ChallengeManager>.Instance.aroundTheWorldRuleManager.mode == AroundTheWorldMode.MARCH_TO_GLORY)
				{
					if(isMarchToGloryAwayMatch())
					{

                        // Without a cached rival texture the court shows the player's own
                        // university art, while the colors below still come from the rival's id.
                        if (rivalUnivTexture == null)
                        {
                            applyUnivTextures(Singleton<EnvironmentManager>.Instance.mZone.stashItemManager.loadUnivGearBundle(), DashboardManager.Instance.dashboardInfo.UserProfileData.UserStats.selectedUniversityId.ToUpper() + "_COMMON");
                        }
                        else
                        {
                            // The court gets the rival texture, while the shop and stash branding
                            // keep the player's own university texture.
                            applyUnivTextures();
                            applyUnivTexturesOnShopStash(Singleton<EnvironmentManager>.Instance.mZone.stashItemManager.loadUnivGearBundle(), DashboardManager.Instance.dashboardInfo.UserProfileData.UserStats.selectedUniversityId.ToUpper() + "_COMMON");
                        }
					}
					else
					{
                        applyUnivTextures(Singleton<EnvironmentManager>.Instance.mZone.stashItemManager.loadUnivGearBundle(), textureName);
					}
				}
				else
				{
					// Outside March to Glory the bundle passed by the caller supplies the texture.
					applyUnivTextures(bundle, textureName);
				}

				UniversityData tempUD = Singleton<EnvironmentManager>.Instance.getUnivData<UniversityData>(univDataRetType.univInfoContainer_ID, universityID);

				color1 = tempUD.universityColor;
				color2 = tempUD.universityColor;
			}

			foreach (var item in arena2basicColorMaterials) 
			{
				item.color = color1;
			}

			foreach (var item in arena2optionalColorMaterials) 
			{
				item.color = color2;
			}

			foreach (var item in arena3basicColorMaterials) 
			{
				item.color = color1;
			}
			
			foreach (var item in arena3optionalColorMaterials) 
			{
				item.color = color2;
			}

			foreach (var item in arena4basicColorMaterials) 
			{
				item.color = color1;
			}
			
			foreach (var item in arena4optionalColorMaterials) 
			{
				item.color = color2;
			}
			foreach (var item in arena5basicColorMaterials) 
			{
				item.color = color1;
			}
			
			foreach (var item in arena5optionalColorMaterials) 
			{
				item.color = color2;
			}
		}catch(System.Exception e)
		{
			Debug.LogException(e);
		}
	}

	/// <summary>
	/// Loads the named asset and sets it on every common material; the as cast gives null when the
	/// asset is not a Texture, which clears the texture. lambert5 materials keep their RGB but
	/// become transparent in the tutorial and opaque otherwise.
	/// </summary>
	private void applyUnivTextures(AssetBundle bundle, string universityTextrueName, Texture texture = null)
	{
		Texture tempUniversityCommon = bundle.LoadAsset(universityTextrueName) as Texture;	
		
		foreach (Material item in commonMaterals) 
		{

			if(item.name.Contains("lambert5")){	
				if(BManager<GameManager>.Instance.tutorialType == Tutorial.ENABLED)
				{

					item.color = new Color(item.color.r, item.color.g, item.color.b, 0f);
				
				}
				else
				{
					item.color = new Color(item.color.r,item.color.g,item.color.b,1f);
				}
			}

            item.mainTexture = tempUniversityCommon;


		}
	}

    /// <summary>
    /// Same alpha rule as the bundle overload, but uses the cached rival texture instead of loading
    /// from a bundle.
    /// </summary>
    private void applyUnivTextures()
    {
        foreach (Material item in commonMaterals)
        {

            if (item.name.Contains("lambert5"))
            {
                if (BManager<GameManager>.Instance.tutorialType == Tutorial.ENABLED)
                {

                    item.color = new Color(item.color.r, item.color.g, item.color.b, 0f);

                }
                else
                {
                    item.color = new Color(item.color.r, item.color.g, item.color.b, 1f);
                }
            }
            item.mainTexture = rivalUnivTexture;
        }
    }

	/// <summary>
	/// Uses the fixed champ_common asset for the tutorial arena, with the same lambert5 alpha rule.
	/// </summary>
	private void applyUnivTexturesTutorial(AssetBundle bundle)
	{
		Texture tempUniversityCommon = bundle.LoadAsset("champ_common") as Texture;	
		
		foreach (Material item in commonMaterals) 
		{
			item.mainTexture = tempUniversityCommon;

			if(item.name.Contains("lambert5")){	
				if(BManager<GameManager>.Instance.tutorialType == Tutorial.ENABLED)
				{
						
					item.color = new Color(item.color.r, item.color.g, item.color.b, 0f);
					
				}
				else
				{	
					item.color = new Color(item.color.r,item.color.g,item.color.b,1f);
				}
			}
		}
	}

	/// <summary>
	/// Points the shop and stash branding materials at the named texture from the bundle.
	/// </summary>
	private void applyUnivTexturesOnShopStash(AssetBundle bundle, string universityTextrueName)
	{
		Texture tempUniversityCommon = bundle.LoadAsset(universityTextrueName) as Texture;

		stashBranding.mainTexture = tempUniversityCommon;
		shopBranding.mainTexture = tempUniversityCommon;
	}

	/// <summary>
	/// Breaks after the first lambert5 material, so only that one material has its alpha changed.
	/// </summary>
	public void setTutorialMaterialVisibility()
	{
		foreach (Material item in commonMaterals) 
		{				
			if(item.name.Contains("lambert5")){	
				if(BManager<GameManager>.Instance.tutorialType == Tutorial.ENABLED)
				{
					
					item.color = new Color(item.color.r, item.color.g, item.color.b, 0f);
					break;
				}
				else
				{	
					item.color = new Color(item.color.r,item.color.g,item.color.b,1f);
					break;
				}
			}
		}
	}

	/// <summary>
	/// Re-applies court textures after an arena load only in the tutorial or in March to Glory; in
	/// other modes nothing happens here. For away matches the rival texture is cached first, so
	/// changeCourtTextures can use it.
	/// </summary>
	public void onChangedArenaLoadingCompleted()
	{
		if(BManager<GameManager>.Instance.tutorialType == Tutorial.ENABLED)
		{
			changeCourtTextures(null);
		}
		else
		{
            if (BManager<ChallengeManager>.Instance.aroundTheWorldRuleManager.mode == AroundTheWorldMode.MARCH_TO_GLORY)
            {
				if(isMarchToGloryAwayMatch())
				{
					if(Singleton<M2GManager>.Instance.m2gMapManager.m2gCurrentMatchProperties != null)
					{


						// Loads the rival's PNG at 512x512 from the branding storage folder.
						rivalUnivTexture = TeamManager.loadTextureFromPath(GameConstants.univBrandingStorageFolderPath, Singleton<M2GManager>.Instance.m2gMapManager.m2gCurrentMatchProperties.RivalUniv + "_COMMON.png", 512, 512);
					}

					changeCourtTextures(null);
				}
				else
				{
					changeCourtTextures(null);
				}
			}
		}
	}

	bool isMarchToGloryAwayMatch()
	{
		// An odd win count means an away match: 3 wins gives true, 4 gives false.
		if(DashboardManager.Instance.dashboardInfo.UserProfileData.UserStats.M2GMatchesWon % 2 != 0)
		{
			return true;
		}
		
		return false;
	}

	private IEnumerator loadTutArenaTextureBundle()
	{
		string baseURL = DashboardManager.Instance.dashboardInfo.AssetBundleData.UniversityLogos;

		AssetBundle champBundle =  Singleton<AssetBundleManager>.Instance.getAssetBundle(baseURL);



		// Waits one end of frame before the branding listeners are enabled and the texture is
		// applied.
		yield return new WaitForEndOfFrame();



		Singleton<AllListeners>.Instance.brandingStatusListener.ForEach(x=>{
			
			x.enableBranding();
		});

		applyUnivTexturesTutorial(champBundle);


	}

	/// <summary>
	/// Ignored while no university is selected; the texture work runs as a coroutine.
	/// </summary>
	public void onArenaSelected(int arenaIndex)
	{
		if(DashboardManager.Instance.dashboardInfo.UserProfileData.UserStats.selectedUniversityId.Trim().Length <= 0)
			return;

		StartCoroutine (handleArenaTextures (arenaIndex));
	}

	/// <summary>
	/// Empty members satisfy IArena; only arena selection and loading completion do work.
	/// </summary>
	public void onArenaChangedStarted() { }
	public void onMoveLeft(int index) { }
	public void onMoveRight(int index) { }

	/// <summary>
	/// Loads the gear bundle and waits to the end of the frame, then applies the selected
	/// university's texture: arena 2 with KENTUCKY uses _common2, any other case uses _common.
	/// </summary>
	private IEnumerator handleArenaTextures (int arenaIndex)
	{
		AssetBundle bundle = Singleton<EnvironmentManager>.Instance.mZone.stashItemManager.loadUnivGearBundle();

		yield return new WaitForEndOfFrame();

		if(arenaIndex == 2 && DashboardManager.Instance.dashboardInfo.UserProfileData.UserStats.selectedUniversityId == "KENTUCKY")
		{
			string textureName = DashboardManager.Instance.dashboardInfo.UserProfileData.UserStats.selectedUniversityId +"_common2";
			
			applyUnivTextures(bundle, textureName);
		}
		else
		{	
			string textureName = DashboardManager.Instance.dashboardInfo.UserProfileData.UserStats.selectedUniversityId +"_common";
			
			applyUnivTextures(bundle, textureName);
		}
	}
}
