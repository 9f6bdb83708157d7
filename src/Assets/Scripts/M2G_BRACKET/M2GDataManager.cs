/*
 * An empty behaviour with only a parameterless constructor, holding no data.
 */
using UnityEngine;
using com.quavovel.util;
namespace com.quavovel.bball.manager
{
	public class M2GDataManager : BMonoBehaviour {

		public M2GDataManager() {
		}
	}
}
