using UnityEngine;

namespace com.quavovel.util
{
	/*
	 A data asset with one shared instance: Resources/<getResrcPath()>/<type name>,
	 or the type's defaults when the asset is not there.
	 */
	public class BData<T> : ScriptableObject where T : ScriptableObject
	{
		private static T _Instance;

		public static T Instance
		{
			get
			{
				if (_Instance == null)
				{
					T defaults = ScriptableObject.CreateInstance<T>();
					BData<T> data = defaults as BData<T>;
					_Instance = C.LoadScriptableObject<T>(typeof(T).Name, data != null ? data.getResrcPath() : string.Empty);
					if (_Instance == null)
					{
						_Instance = defaults;
					}
				}
				return _Instance;
			}
		}

		public virtual string getResrcPath()
		{
			return string.Empty;
		}
	}
}
