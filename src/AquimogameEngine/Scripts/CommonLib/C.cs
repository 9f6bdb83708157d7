using System;
using UnityEngine;

namespace com.quavovel.util
{
	/*
	 Common helpers: data files into PlayerPrefs, ScriptableObjects from Resources, gear textures.
	 */
	public static class C
	{
		// Copies the text asset Resources/fileName into PlayerPrefs[prefsKey];
		// keepExisting leaves a value already saved in the prefs as it is.
		public static void LoadAssetDataInPlayerPrefs(string fileName, string prefsKey, bool keepExisting = false)
		{
			if (keepExisting && PlayerPrefs.GetString(prefsKey, string.Empty).Length > 0)
			{
				return;
			}
			TextAsset data = Resources.Load<TextAsset>(fileName);
			if (data != null)
			{
				PlayerPrefs.SetString(prefsKey, data.text);
			}
		}

		public static T LoadScriptableObject<T>(string name, string path) where T : UnityEngine.Object
		{
			string resourcePath = string.IsNullOrEmpty(path) ? name : path.TrimEnd('/') + "/" + name;
			return Resources.Load<T>(resourcePath);
		}

		// Puts texture on every material whose name holds materialName ("Top", "Shorts", "shoes", "Body").
		public static void assignGearTextureToMaterial(Material[] materials, string materialName, Texture texture)
		{
			foreach (Material material in materials)
			{
				if (material != null && material.name.IndexOf(materialName, StringComparison.OrdinalIgnoreCase) >= 0)
				{
					material.mainTexture = texture;
				}
			}
		}
	}
}
