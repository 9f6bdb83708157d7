/*
 * Online or offline, stored as a byte; Online is the default zero.
 */
using UnityEngine;

namespace com.quavovel.bball.api
{
	public enum NetworkType : byte
	{
		Online,
		Offline
	}
}
