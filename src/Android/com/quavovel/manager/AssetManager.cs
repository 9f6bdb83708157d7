/*
 * A lazily created singleton: the first Instance read builds a GameObject named after the type and
 * adds this component, and OnDestroy clears the reference so a later read recreates it.
 */
using com.quavovel.util;
using UnityEngine;

namespace com.quavovel.bball.play.manager {
	public class AssetManager : BMonoBehaviour, IManager {
		private static AssetManager _Instance;
		public static AssetManager Instance {
			get {
				if (_Instance == null) {
					GameObject go = new GameObject (typeof(AssetManager).Name);
					_Instance = go.AddComponent<AssetManager> ();
				}
				return _Instance;
			}
		}
        void OnDestroy() {
            _Instance = null;
        }
    }
}
