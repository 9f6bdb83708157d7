/*
 * Holds inspector references for the 3PC loading screen: round number, end timer, prize pool with
 * its currency sprites, and a parent and prefab for leader entries.
 */
using UnityEngine;
using UnityEngine.UI;
using com.quavovel.util;
public class ThreePCLoadingZone : BZone {

	
	
	public GameObject mObj;
	public string currentRound;
	public Text roundNum;	
	public Text endTimer;	

	public Text prizePool;
	public Image prizePoolCurrency;

	public GameObject leaderListParent;
	public GameObject threePCLeadersPrefab;
	public Sprite softCurrency;
	public Sprite hardCurrency;

	public override void resetZoneState ()
	{
		
	}
}
