using UnityEngine;
using System;

namespace com.quavovel.bball.data {
/// <summary>
/// The ELO K-factor of the ratings up to eloCondition.
/// </summary>
[Serializable]
public class EloGroup {
	public float eloCondition;
	public int kFactor;
}

/// <summary>
/// The game score a win and a loss count for in the ELO update.
/// </summary>
[Serializable]
public class EloScore {
	public float WinScore;
	public float LooseScore;
}
}
