/*
 * Build targets: DEV at 0, PROD at 1.
 */
using UnityEngine;

namespace com.quavovel.bball.util
{
	public enum BuildEnvironment
	{
		DEV,PROD
	}
}
