/*
 * Fills one leaderboard entry from a TournamentInfo. When the picture id is not blank, it starts a
 * coroutine that fetches the small Facebook Graph profile picture and sets the texture only if the
 * request succeeds.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using com.quavovel.bball.api;
using com.quavovel.bball.tournament;
using com.quavovel.util;
using com.quavovel.bball.manager;

public class ThreePCLeaderInfoZone : BZone {

	public Text rank;
	public Text name;
	public Text score;
	public Image Bg;
	public RawImage profilePic;
	string fbPicUrl;

	public void setData (bool showBG, TournamentInfo info)
	{
		Bg.SetActive (showBG);
		rank.text = info.rank.ToString ();
		name.text = info.nickName.ToUpper();
		score.text = info.score.ToString ();
		fbPicUrl = info.pic_URL;
		// pic_URL must not be null, because Trim runs before the emptiness check.
		fbPicUrl = fbPicUrl.Trim ();

		if (!string.IsNullOrEmpty (fbPicUrl)) {
			StartCoroutine (DownloadProPic());
		}
	}

	IEnumerator DownloadProPic()
	{
		WWW www_Pic = new WWW("http://graph.facebook.com/"+ fbPicUrl +"/picture?type=small");
		yield return www_Pic;

		// On a failed request, the previous texture stays in place.
		if(www_Pic.error == null)
		{
			profilePic.texture = www_Pic.texture;
		}
	}
	
	public override void resetZoneState ()
	{
		
	}
}
