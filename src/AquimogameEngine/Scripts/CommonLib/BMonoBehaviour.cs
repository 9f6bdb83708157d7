/*
 * Empty MonoBehaviour base that Singleton, BZone and several managers derive from.
 */
using UnityEngine;

namespace com.quavovel.util
{
	public class BMonoBehaviour : MonoBehaviour
	{
	}
}
