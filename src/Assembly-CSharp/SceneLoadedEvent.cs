/*
 * When an environment scene loads, Start registers its root, lights and crowd with
 * EnvironmentManager and decides whether this environment stays visible. It then tells arena
 * listeners that loading finished, shows the shared hoop, hides the loading screen and sets
 * branding from the user's selected university. Awake adds this object to the branding and
 * M2G-branding listener lists and OnDestroy removes it, so those lists can call the four branding
 * methods only while it exists. The M2G items and university branding are toggled as opposites.
 */
using com.quavovel.bball.dto;
using com.quavovel.bball.listener;
using com.quavovel.bball.manager;
using com.quavovel.util;
using com.quavovel.bball.util;
using com.quavovel.bball.play.manager;
using System.Runtime.CompilerServices;
using System.Collections;
using UnityEngine;
using com.quavovel.bball.api;

public class SceneLoadedEvent : BMonoBehaviour, IBrandingStatus, IM2GBranding
{
	private void Awake()
	{
		// Awake runs before Start, so branding calls can reach this object even before its Start
		// coroutine runs.
		Singleton<AllListeners>.Instance.Add<IBrandingStatus>(Singleton<AllListeners>.Instance.brandingStatusListener, this);
		Singleton<AllListeners>.Instance.Add<IM2GBranding>(Singleton<AllListeners>.Instance.m2gBrandingListener, this);
	}

	private void OnDestroy()
	{
		Singleton<AllListeners>.Instance.Remove<IBrandingStatus>(Singleton<AllListeners>.Instance.brandingStatusListener, this);
		Singleton<AllListeners>.Instance.Remove<IM2GBranding>(Singleton<AllListeners>.Instance.m2gBrandingListener, this);
	}

	private IEnumerator Start()
	{
        Singleton<EnvironmentManager>.Instance.currentEnvObj = base.gameObject;
		Singleton<EnvironmentManager>.Instance.currentEnvLights = this.courtLights;
		if (this.crowd != null)
		{
			Singleton<EnvironmentManager>.Instance.crowd = this.crowd;
			// The crowd starts hidden and is shown again below only for practice and tutorial
			// challenges.
			Singleton<EnvironmentManager>.Instance.crowd.gameObject.SetActive(false);
		}

        
        // Only the first environment to load stays active. Later ones are hidden unless the
        // challenge is practice or tutorial, which re-enables whichever environment is loading.
        if (Singleton<EnvironmentManager>.Instance.firstEnvLoaded)
		{
			base.gameObject.SetActive(false);
		}
        else
		{
			Singleton<EnvironmentManager>.Instance.firstEnvLoaded = true;
		}
		if (BManager<GameManager>.Instance.selectedChallenge == Challenge.PRACTICE || BManager<GameManager>.Instance.selectedChallenge == Challenge.TUTORIAL)
		{
			base.gameObject.SetActive(true);
			if (Singleton<EnvironmentManager>.Instance.crowd != null)
			{
				Singleton<EnvironmentManager>.Instance.crowd.gameObject.SetActive(true);
			}
		}
		Singleton<AllListeners>.Instance.arenaChangeListener.ForEach(delegate(IArena x)
		{
			x.onChangedArenaLoadingCompleted();
		});
		Singleton<UIManager>.Instance.initialCourtLoaded = true;
		Singleton<EnvironmentManager>.Instance.mZone.sharedHoopGameObject.gameObject.SetActive(true);
		Singleton<UIManager>.Instance.HideLoadingScreen();
		GameObject[] array = this.brandingItems;
		for (int i = 0; i < array.Length; i++)
		{
			// An empty or whitespace-only selectedUniversityId hides every branding item, and any
			// other value shows them all; the same test repeats for each item.
			if (Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserStats.selectedUniversityId.Trim().Length == 0)
			{
				array[i].SetActive(false);
			}
			else
			{
				array[i].SetActive(true);
			}
		}
		yield return new WaitForEndOfFrame();
        yield break;
	}

	public void enableBranding()
	{
		// An exception from a null array or element ends the loop and is discarded, so items
		// already toggled keep their new state.
		try
		{
			GameObject[] array = this.brandingItems;
			for (int i = 0; i < array.Length; i++)
			{
				array[i].SetActive(true);
			}
		}
		catch (System.Exception)
		{
		}
	}

	public void disableBranding()
	{
		try
		{
			GameObject[] array = this.brandingItems;
			for (int i = 0; i < array.Length; i++)
			{
				array[i].SetActive(false);
			}
		}
		catch (System.Exception)
		{
		}
	}

	public void enableM2GBranding()
	{
		// Outside MARCH_TO_GLORY mode this does nothing, so the university branding keeps its
		// current state.
		if (BManager<ChallengeManager>.Instance.aroundTheWorldRuleManager.mode == AroundTheWorldMode.MARCH_TO_GLORY)
		{
			if (this.m2gBrandingItems != null)
			{
				this.m2gBrandingItems.SetActive(true);
			}
			if (this.univBranding != null)
			{
				this.univBranding.SetActive(false);
			}
		}
	}

	public void disableM2GBranding()
	{
		if (this.m2gBrandingItems != null)
		{
			this.m2gBrandingItems.SetActive(false);
		}
		if (this.univBranding != null)
		{
			this.univBranding.SetActive(true);
		}
	}

	public GameObject[] brandingItems;

	public GameObject crowd;

	public GameObject courtLights;

	public GameObject m2gBrandingItems;

	public GameObject univBranding;
}
