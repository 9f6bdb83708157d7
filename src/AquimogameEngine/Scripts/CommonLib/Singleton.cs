using UnityEngine;

namespace com.quavovel.util
{
	/*
	 One instance of T per game: the scene's own object when there is one,
	 else a new GameObject that lives across scene loads.
	 */
	public class Singleton<T> : BMonoBehaviour where T : class
	{
		private static T _Instance;

		public static T Instance
		{
			get
			{
				if ((_Instance as Object) == null)
				{
					T found = FindObjectOfType(typeof(T)) as T;
					if (found == null)
					{
						GameObject singleton = new GameObject(typeof(T).Name);
						found = singleton.AddComponent(typeof(T)) as T;
						DontDestroyOnLoad(singleton);
					}
					// a lookup made while the component was being added has already set it up
					if (!ReferenceEquals(found, _Instance))
					{
						_Instance = found;
						(_Instance as Singleton<T>).onInstanceCreated();
					}
				}
				return _Instance;
			}
		}

		public static T GetInstance()
		{
			return Instance;
		}

		// Called once, when the instance is first found or created.
		public virtual void onInstanceCreated()
		{
		}
	}
}
