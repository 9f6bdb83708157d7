/*
 * On Start, invokes each UnityEvent in OnSceneStartEvents in list order, so scene start-up actions
 * can be attached as serialized events.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

namespace com.quavovel.util
{
	public class SceneStartPoint : BMonoBehaviour
	{
		public List<UnityEvent> OnSceneStartEvents;
		// Use this for initialization
		void Start () {
			triggerAllStartPointEvents ();
		}

		void triggerAllStartPointEvents(){
			OnSceneStartEvents.ForEach (x => x.Invoke ());
		}
	}

}
