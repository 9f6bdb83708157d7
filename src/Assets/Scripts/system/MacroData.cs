/*
 * Holds editor-set flags in a ScriptableObject asset that is loaded lazily from Resources by the
 * name MacroData.
 */
using UnityEngine;

public class MacroData : ScriptableObject
{
	public bool coloredLogs = false;
	public bool dashboardFromLocal = false;
	public bool ItemsDataFromLocal = false;
	public bool PromotionsDataFromLocal = false;

	private static MacroData _Instance;

	public static MacroData Instance
	{
		get
		{
			if (_Instance == null)
			{
				_Instance = Resources.Load("MacroData") as MacroData;
			}

			return _Instance;
		}
		set
		{
			// Assigning null is ignored, so the cached asset stays.
			if (value != null)
				_Instance = value;
		}
	}
}

[ExecuteInEditMode]
public class MacroSystem
{
	
}
