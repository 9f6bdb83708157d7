/*
 * Plain MonoBehaviour holding the floor bonus animator and its objects.
 */
using UnityEngine;

public class FloorBonusZone : MonoBehaviour {
	public Animator floorBonusAnimator;
	public GameObject[] floorBonusArray;
}
