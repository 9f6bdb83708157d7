/*
 * Fills one league card from the values passed to setData, reaching every widget through the
 * LeagueInfoPanelZone that mZone resolves. The title and description are upper-cased and the bonus
 * is shown as a signed percentage. Only the player's own league gets the current-league background
 * and the player's profile picture.
 */
using UnityEngine;
using com.quavovel.util;
using com.quavovel.bball.play.manager;
using com.quavovel.bball.manager;
using UnityEngine.UI;
using leaderboardData=com.quavovel.bball.tournament.allTournaments;

[RequireComponent(typeof(LeagueInfoPanelZone))]
public class LeagueInfoPanelManager : BManager<LeagueInfoPanelManager> {

	LeagueInfoPanelZone _Mzone;

	/// <summary>
	/// Looked up on first access and cached in _Mzone; GetOrAddComponent adds the zone if the
	/// object lacks one.
	/// </summary>
	public LeagueInfoPanelZone mZone{
		get{
			if(_Mzone==null){
                _Mzone = this.GetOrAddComponent<LeagueInfoPanelZone>();
			}
			return _Mzone;
		}
	}

    public void setData(Sprite icon, string title, string description, int extraCredAmount,bool myLeague)
    {
		mZone.icon.sprite = icon;
        mZone.leagueTitle.text = title.ToUpper();
        mZone.leagueDescription.text = description.ToUpper();
        // e.g. an extraCredAmount of 15 is shown as "+15%".
        mZone.extraCredCardAmount.text = "+" + extraCredAmount + "%";

        mZone.BG.sprite = !myLeague ? mZone.otherLeagueBG : mZone.currentLeagueBG;

        mZone.profilePic.SetActive(myLeague);
        if (myLeague)
        {
            Texture playerPic = UIManager.Instance.gameUIManager.mZone.topPanel.ProPic.texture;
            // Uses the zone's default picture when the top panel has no texture yet.
            if (playerPic == null)
            {
                playerPic = mZone.defaultProfilePic;
            }
            mZone.profilePic.texture = playerPic;
        }
    }
}
