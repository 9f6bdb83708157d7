/*
 * A generic singleton base: each subclass's Awake stores itself as Instance, which stays null
 * until Awake runs, and the latest Awake wins.
 */
using UnityEngine;
using com.quavovel.util;

namespace com.quavovel.bball.play.manager
{
	public abstract class BManager<T> : BMonoBehaviour, IManager where T : class
	{
		protected static T _Instance;
		public static T Instance {
			get{ return _Instance; }
		}

		public virtual void Awake() {
			_Instance = this as T;
		}
	}
}
