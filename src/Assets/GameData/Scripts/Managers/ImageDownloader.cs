/*
 * Downloads one friend's profile picture into FBFriendManager's list entry, chosen by index and by
 * whether the friend uses the app. DownloadFriendImage records the index and list, then
 * StartDownload increments the matching process count on ProfilePictureDownloadManager and polls
 * the request every 0.1 seconds. The count is decremented in OnDestroy, so each object is expected
 * to be destroyed once its download ends; either cancel event destroys it early.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using com.quavovel.util;

public class ImageDownloader : MonoBehaviour
{

    int imageIndex;
    bool isUsingApp = false;

    void OnEnable()
    {
        EventManager.OnDownloadCanceledProfilePic_UsingApp += OnDownloadCanceled_UsingApp;
        EventManager.OnDownloadCanceledProfilePic_Inviteable += OnDownloadCanceled_Inviteable;
    }

    /// <summary>
    /// Each cancel handler destroys the whole GameObject, which in turn runs OnDestroy and its
    /// counter update.
    /// </summary>
    private void OnDownloadCanceled_UsingApp()
    {
        try
        {
            System.GC.Collect(); 
            Destroy(gameObject);
        }
        catch (System.Exception ex)
        {
            UnityEngine.Debug.Log(ex);
        }
    }

    private void OnDownloadCanceled_Inviteable()
    {
        try
        {
            System.GC.Collect();
            Destroy(gameObject);
        }
        catch (System.Exception ex)
        {
            UnityEngine.Debug.Log(ex);
        }
    }

    void OnDestroy()
    {
        Debug.Log("Destroy called for imageDownloader");

        // Picks the counter by isUsingApp, the list chosen in DownloadFriendImage.
        if (isUsingApp)
        {
            ProfilePictureDownloadManager.Instance.processCountOfFriend_UsingApp--;
        }
        else
        {
            ProfilePictureDownloadManager.Instance.processCountOfFriend_Inviteable--;
        }

        // Unsubscribes from the static events so a destroyed object's handlers are not invoked by
        // later cancellations.
        EventManager.OnDownloadCanceledProfilePic_UsingApp -= OnDownloadCanceled_UsingApp;
        EventManager.OnDownloadCanceledProfilePic_Inviteable -= OnDownloadCanceled_Inviteable;
    }

    /// <summary>
    /// Both values must be set before StartDownload runs, since it reads them to choose the list
    /// and the entry.
    /// </summary>
    public IEnumerator DownloadFriendImage(int thisIndex, bool thisUsingApp)
    {
        imageIndex = thisIndex;
        isUsingApp = thisUsingApp;
        yield return StartCoroutine(StartDownload());
    }

    IEnumerator StartDownload()
    {
        if (isUsingApp)
        {
           ProfilePictureDownloadManager.Instance.processCountOfFriend_UsingApp++;

            WWW www = new WWW(FBFriendManager.Instance.friendList_UsingApp[imageIndex].pictureUrl);
            while (!www.isDone)
            {
                yield return new WaitForSeconds(0.1f);
            }
            // A null or empty error counts as success, and the texture is stored on the friend at
            // imageIndex in the app-user list.
            if (www.error == null || www.error == string.Empty)
            {
                FBFriendManager.Instance.friendList_UsingApp[imageIndex].profilePic = www.texture;
            }
            else
            {
                Debug.LogError("Error in downloading image of " + FBFriendManager.Instance.friendList_UsingApp[imageIndex].userId);
            }

        }
        else
        {
            
            ProfilePictureDownloadManager.Instance.processCountOfFriend_Inviteable++;
            WWW www = new WWW(FBFriendManager.Instance.friendList_Inviteable[imageIndex].pictureUrl);
            while (!www.isDone)
            {
                yield return new WaitForSeconds(0.1f);
            }
            if (www.error == null || www.error == string.Empty)
            {
                FBFriendManager.Instance.friendList_Inviteable[imageIndex].profilePic = www.texture;
            }
            else
            {
                Debug.Log("Error in downloading image of " + FBFriendManager.Instance.friendList_Inviteable[imageIndex].userId);
            }
        }

    }






}
