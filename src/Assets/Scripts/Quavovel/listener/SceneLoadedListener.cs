/*
 * Notified with the scene name when a scene loads.
 */
using UnityEngine;

namespace com.quavovel.bball.listener
{
	public interface SceneLoadedListener
	{
		void OnSceneLoad (string sceneName);
	}
}
