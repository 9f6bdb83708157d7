/*
 * Holds the text label of a single chat entry prefab.
 */
using UnityEngine;
using UnityEngine.UI;
using com.quavovel.util;

public class ChatPrefabZone : BMonoBehaviour
{
	public Text myDescription;
}
