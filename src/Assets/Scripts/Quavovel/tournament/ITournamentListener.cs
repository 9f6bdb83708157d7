/*
 * Tournament callbacks for dashboard receipt and window open or close.
 */
using UnityEngine;

namespace com.quavovel.bball.tournament
{
	public interface ITournamentListener
	{
		void OnTournamentDashboardReceived ();

		void OnTournamentWindowOpen ();

		void OnTournamentWindowClosed ();
	}
}
