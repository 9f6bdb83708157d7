/*
 * Returns whatever EncryptionHandler.EncryptIt produces for the given data; no other conversion
 * happens here.
 */
using UnityEngine;

namespace com.quavovel.bball.api
{
	public static class APIUtil
	{
		public static string ConvertAndEncryptData(string data)
		{
			return EncryptionHandler.EncryptIt (data);
		}
	}
}
