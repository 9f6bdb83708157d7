/*
 * Tournament kinds from League at 0 to Championship at 5.
 */
using UnityEngine;

namespace com.quavovel.bball.util {
	public enum TournamentType {
		League,
		School,
		World,
		Friends,
		Season,
		Championship
	}
}
