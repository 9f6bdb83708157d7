/*
 * Runs the arena selection screen. It resolves the ArenaZone on the same GameObject when first
 * needed. On the first selectArena call it builds one thumbnail prefab per arena under the scroll
 * parent, and later calls only refresh those children. enableAllPanel and disableAllPanel toggle
 * the thumbnails, button, scroll rect and controller together. showArenaBackground waits for
 * ArenaBgController to produce backgrounds before showing one and loading its environment.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using com.quavovel.bball.zone;
using com.quavovel.iosnative.gamecenter;
using com.quavovel.codebangers;
using com.quavovel.util;

namespace com.quavovel.bball.manager{
	public class ArenaManager : Singleton<ArenaManager> {

		private ArenaZone _mZone;
		public ArenaZone mZone{
			// If no ArenaZone is attached, the field stays null and GetComponent is retried on
			// every access. Callers such as OnEnable then throw NullReferenceException.
			get{ if (_mZone == null)
					_mZone = GetComponent<ArenaZone>();
				return _mZone;}
		}

		/// <summary>
		/// Set only at the end of InstantiatePrefabs, so thumbnails are built once per component
		/// instance.
		/// </summary>
		bool arenaPrefabsInstantiated = false;
		GameObject namePrefab;

		void OnEnable(){
			mZone.setAvatarAndCamAttributes();
			mZone.scrollRect.GetComponent<BScrollRect>().enabled = true;
			mZone.arenaSelection.ControllerScript.SetActive(true);
		}

		public void selectArena(){
			mZone.resetZoneState();
			GetComponent<ArenaBgController>().parentObj.SetActive(true);
			// With a default count of -1, the refresh path calls showValues(-1) on each existing
			// child. At creation time the arena index is passed instead.
			if (!arenaPrefabsInstantiated) { 
				instantiateArenaSelectionPrefab();
			}
			else {
				for (int i = 0; i < mZone.arenaSelection.ScrollParent.transform.childCount; i++)
				{
					showArenaSpecificValues(mZone.arenaSelection.ScrollParent.transform.GetChild(i).gameObject);
				}
			}
			// These two lines reach the ArenaManager on the play panel's ArenaSelection object
			// through UIManager, rather than using this component's own mZone.
			UIManager.Instance.gameUIManager.mZone.infoPanel.playPanel.ArenaSelection.GetComponent<ArenaManager>().mZone.scrollRect.SetActive(true);
			UIManager.Instance.gameUIManager.mZone.infoPanel.playPanel.ArenaSelection.GetComponent<ArenaManager>().mZone.Button.SetActive(true);
		}

		public void instantiateArenaSelectionPrefab()
		{
			if (!arenaPrefabsInstantiated) {
				GameObject arenaPreafb = mZone.ArenaPrefab;
				// If the returned count is zero or negative, no prefab is built, but the flag is
				// still set. Later calls then refresh an empty scroll parent.
				int arenaCount = UIManager.Instance.getArenaData<int>(util.arenaDataRetType.arenaCount,-1);
				InstantiatePrefabs (arenaCount, arenaPreafb);
			}
		}

		public void disableAllPanel()
		{
			for (int i = 0; i < mZone.arenaSelection.ScrollParent.transform.childCount; i++)
			{
				mZone.arenaSelection.ScrollParent.transform.GetChild(i).gameObject.SetActive(false);
			}
			mZone.Button.SetActive(false);
			mZone.scrollRect.GetComponent<BScrollRect>().enabled = false;
			mZone.arenaSelection.ControllerScript.SetActive(false);
			mZone.arenaSelection.ControllerScript.shouldScroll = false;
		}

		public void enableAllPanel()
		{
			for (int i = 0; i < mZone.arenaSelection.ScrollParent.transform.childCount; i++)
			{
				mZone.arenaSelection.ScrollParent.transform.GetChild(i).gameObject.SetActive(true);
			}
			mZone.Button.SetActive(true);
			mZone.scrollRect.GetComponent<BScrollRect>().enabled = true;
			mZone.arenaSelection.ControllerScript.SetActive(true);
			mZone.arenaSelection.ControllerScript.shouldScroll = true;
		}

		public void showArenaBackground(int arenaId)
		{
			StartCoroutine(_showArenaBg(arenaId));
		}

		IEnumerator _showArenaBg(int arenaID)
		{
			ArenaBgController bgController = GetComponent<ArenaBgController>();
			// Polls every 0.01 s with no timeout until at least one background exists. arenaID
			// must still be a valid index, because the wait only checks that the list is
			// non-empty.
			while(bgController.arenaBgsGenerated.Count <= 0)
			{
				yield return new WaitForSeconds(0.01f);
			}
			// FadeAll runs first, then the chosen background is reactivated with an opaque white
			// tint so it alone shows at full strength.
			bgController.FadeAll();
			bgController.arenaBgsGenerated[arenaID].SetActive(true);
			bgController.arenaBgsGenerated[arenaID].color = new Color(1f, 1f, 1f, 1f);
			EnvironmentManager.Instance.loadEnvironment(arenaID);
		}

		public void startPWFMatch()
		{
			FBFriendManager.Instance.ChallegeOnlineFriend(mZone.friendFBID);
		}

		private void InstantiatePrefabs(int arenaCount, GameObject arenaPreafb)
		{
			for (int i = 0; i < arenaCount; i++)
			{
				GameObject arenaPrefabObj = GameObject.Instantiate(arenaPreafb);
				// For example, with arenaCount 3, the children are named arena_preafab_0,
				// arena_preafab_1 and arena_preafab_2. Child index i matches arena index i.
				arenaPrefabObj.name = "arena_preafab_" + i;
				AddInScript(arenaPrefabObj, i);
				showArenaSpecificValues(arenaPrefabObj, i);
			}
			mZone.arenaSelection.ControllerScript.enabled = true;
			arenaPrefabsInstantiated = true;
		}
		
		private void AddInScript(GameObject Obj, int count)
		{
			// Passing false keeps the prefab's local layout values relative to the scroll parent
			// instead of keeping its world position.
			Obj.transform.SetParent(mZone.arenaSelection.ScrollParent.transform, false);
			mZone.arenaSelection.ControllerScript.LevelThumbnails.Add(Obj);
		}

		private void showArenaSpecificValues(GameObject arenaPefab, int count=-1)
		{
			arenaPefab.GetComponent<ArenaPrefabManager>().showValues(count);
		}

		public void ShowName(Texture myPic, string _name){
			// Each call creates a new instance, and namePrefab keeps only the latest one.
			// OnDisable therefore destroys only that one.
			namePrefab = GameObject.Instantiate(mZone.FBPWFArenaNamePrefab);
			namePrefab.transform.SetParent(gameObject.transform, false);
			namePrefab.GetComponent<FBPWFNameController>().SetData(myPic, _name);
		}

		void OnDisable(){
			// Unity's overloaded null check also treats an already-destroyed object as false.
			// SetActive(false) hides the object at once, because Destroy takes effect only at the
			// end of the frame.
			if(namePrefab){
				namePrefab.SetActive(false);
				Destroy(namePrefab);
			}
		}
	}
}
