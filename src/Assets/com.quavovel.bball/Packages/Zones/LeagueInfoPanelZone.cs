/*
 * Holds a league info panel's images, profile picture, title, description and credit texts, two
 * background sprites and a default profile texture.
 */
using UnityEngine;
using UnityEngine.UI;
using com.quavovel.util;

public class LeagueInfoPanelZone : BZone {
	public Image BG;
	public Image icon;
	public RawImage profilePic;

	public Text leagueTitle;
	public Text leagueDescription;
	public Text extraCredCardAmount;

	public Sprite currentLeagueBG,otherLeagueBG;
	public Texture defaultProfilePic;
	public override void resetZoneState ()
	{

	}

}
