/*
 * Downloads friend profile pictures one at a time for two friend lists: the using-app list and the
 * inviteable list. Each public entry point starts a coroutine that creates a fresh GameObject
 * carrying an ImageDownloader and keeps it alive across scene loads. The coroutine then steps
 * through the matching list held by the FBFriendManager singleton, waiting on DownloadFriendImage
 * for each index. Cancel handlers are attached to EventManager in OnEnable and detached in
 * OnDisable so the handlers are not left subscribed.
 */
using UnityEngine;

using UnityEngine.UI;

using System.Collections;

public class ProfilePictureDownloadManager:com.quavovel.util.Singleton<ProfilePictureDownloadManager>{

	public int processCountOfFriend_UsingApp = 0;
	public int processCountOfFriend_Inviteable = 0;



	private bool downloadInProgress = false;
		void OnEnable()
	{
		EventManager.OnDownloadCanceledProfilePic_UsingApp+=OnDownloadCanceled_UsingApp;
		EventManager.OnDownloadCanceledProfilePic_Inviteable+=OnDownloadCanceled_Inviteable;
	}
		void OnDisable()
	{
		EventManager.OnDownloadCanceledProfilePic_UsingApp-=OnDownloadCanceled_UsingApp;
		EventManager.OnDownloadCanceledProfilePic_Inviteable-=OnDownloadCanceled_Inviteable;
	}



	void OnDownloadCanceled_UsingApp()
	{

	}

	void OnDownloadCanceled_Inviteable()
	{

	}





	public void DownloadFriendProfilePicture_UsingApp()
	{
		// Starting by name lets StopCoroutine with the same string stop this loop.
		StartCoroutine("CheckForDownloadPicture_UsingApp");
	}

IEnumerator CheckForDownloadPicture_UsingApp()
	{

		// Each call makes a new downloader object, so calling twice runs two loops in parallel.
		GameObject newGameObject = new GameObject();
		ImageDownloader imageDownloaderScript =newGameObject.AddComponent<ImageDownloader>();
		newGameObject.name = "CheckForDownloadPicture_UsingApp";
		DontDestroyOnLoad(imageDownloaderScript);



		// The count is re-read on every pass, so list changes during downloads change how far the
		// loop goes; an empty list still leaves the created object behind.
		for(int i=0;i<com.quavovel.util.Singleton<FBFriendManager>.Instance.friendList_UsingApp.Count;i++)
		{
			// Yielding the nested coroutine waits for one image to finish before starting the
			// next.
			yield return StartCoroutine(imageDownloaderScript.DownloadFriendImage(i,true));
		}
	}


	public void DownloadFriendProfilePicture_Inviteable()
	{
		StartCoroutine("CheckForDownloadPicture_Inviteable");
	}
IEnumerator CheckForDownloadPicture_Inviteable()
	{
		GameObject newGameObject = new GameObject();
		ImageDownloader imageDownloaderScript =newGameObject.AddComponent<ImageDownloader>();
		newGameObject.name = "CheckForDownloadPicture_Inviteable";
		DontDestroyOnLoad(imageDownloaderScript);


		Debug.LogError("************* Invitable list count: "+com.quavovel.util.Singleton<FBFriendManager>.Instance.friendList_Inviteable.Count);
		for(int i=0;i<com.quavovel.util.Singleton<FBFriendManager>.Instance.friendList_Inviteable.Count;i++)
		{
			// Passes false where the using-app loop passes true.
			yield return StartCoroutine(imageDownloaderScript.DownloadFriendImage(i,false));
		}
	}





}
