/*
 * An update counts only when the server sends a non-empty version that ranks strictly above the
 * installed one. Equal or older versions give false.
 */
using System;
using UnityEngine;
using com.quavovel.bball.api;

namespace com.quavovel.bball.manager
{
	/*
	 Compares the version the server announces with the installed one (Application.version),
	 number by number ("1.10.2" > "1.9").
	 */
	public static class VersionChecker
	{
		public static bool isNewUpdateAvailable(DashboardInfo.UpdateInfo updateInfo)
		{
			if (updateInfo == null || string.IsNullOrEmpty(updateInfo.Version))
			{
				return false;
			}
			return compareVersions(updateInfo.Version, Application.version) > 0;
		}

		static int compareVersions(string a, string b)
		{
			string[] partsA = a.Trim().Split('.');
			string[] partsB = (b ?? string.Empty).Trim().Split('.');
			// The loop runs to the longer part count, and a missing part counts as 0, so "1.2"
			// equals "1.2.0". The first differing part decides: for "1.10.2" against "1.9", 10 > 9
			// gives 1.
			for (int i = 0; i < Math.Max(partsA.Length, partsB.Length); i++)
			{
				int numberA = i < partsA.Length ? parsePart(partsA[i]) : 0;
				int numberB = i < partsB.Length ? parsePart(partsB[i]) : 0;
				if (numberA != numberB)
				{
					return numberA.CompareTo(numberB);
				}
			}
			return 0;
		}

		static int parsePart(string part)
		{
			int number;
			// A part that is not a plain integer, such as "2b" or an empty part, counts as 0.
			return int.TryParse(part, out number) ? number : 0;
		}
	}
}
