/*
 * Shows a login prompt that starts the Facebook login flow, with its blur and close button chosen
 * by whether it was opened from a tournament. StartMrthod must run first, because OkButtonClicked
 * reads the flag it stores.
 */
using UnityEngine;
using com.quavovel.util;
using com.quavovel.bball.ui;
using com.quavovel.bball.manager;
using UnityEngine.UI;

public class FbLoginPopupController : MonoBehaviour
{
	public Button OkButton; 

	public GameObject BGblur;
	public GameObject closeButton;
	private bool mfromTournament;
	public void StartMrthod(bool fromTournament)
	{

		// The blur backdrop appears only outside the tournament case.
		BGblur.SetActive(fromTournament? false:true);
		mfromTournament = fromTournament;
		// From a tournament the close button is hidden, so OK is the only way out, and that path
		// also closes the tournament screen.
		if(fromTournament)
			closeButton.SetActive(false);
	}
	public void CloseButtonClicked()
	{
		Destroy(this.gameObject);
	}
	public void OkButtonClicked()
	{

        // No completion callback is passed, so this popup does not wait for the login result
        // before destroying itself.
        Singleton<FBLoginManager>.Instance.sendfacebookLoginRequest(null);

			if (mfromTournament)
				Singleton<UIManager>.Instance.tournamentManager.SetActive(false);
		Destroy(this.gameObject);
	}
}
