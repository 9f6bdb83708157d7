/*
 * Both requests share isSuccessful. It treats an empty reply, or the API's error or unauthorised
 * string, as failure, and otherwise reads the status field from the JSON reply.
 */
using UnityEngine;
using UnityEngine.Events;
using com.quavovel.util;

namespace com.quavovel.bball.api
{
	/// <summary>
	/// Log-in and registration over DashboardManager's requests, answering only whether they succeeded.
	/// </summary>
	public class APIManager_Backup : Singleton<APIManager_Backup>
	{
		public void sendLoginRequest(LogIn loginInfo, UnityAction<bool> onComplete)
		{
			Singleton<DashboardManager>.Instance.sendLoginRequest(loginInfo, delegate (string result)
			{
				// onComplete is invoked without a null check, so callers must pass one.
				onComplete.Invoke(isSuccessful(result));
			});
		}

		public void sendRegistrationRequest(Registration registration, UnityAction<bool> onComplete)
		{
			Singleton<DashboardManager>.Instance.sendRegistrationRequest(registration, delegate (string result)
			{
				onComplete.Invoke(isSuccessful(result));
			});
		}

		private bool isSuccessful(string result)
		{
			if (string.IsNullOrEmpty(result) || result == APIResponseCode.ERROR_STRING || result == APIResponseCode.UNAUTHORISED_STRING)
			{
				return false;
			}
			StatusInfo statusInfo = new StatusInfo();
			JsonUtility.FromJsonOverwrite(result, statusInfo);
			// Succeeds only when status equals APIStatusCode.SUCCESSFUL written as text. A reply
			// without a status leaves the field null, which counts as failure.
			return (string.Empty + APIStatusCode.SUCCESSFUL).Equals(statusInfo.status);
		}
	}
}
