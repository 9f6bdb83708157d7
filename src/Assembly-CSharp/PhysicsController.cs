/*
 * load places a copy of the given GameObject in the scene and discards the returned reference.
 */
using System;
using System.Runtime.CompilerServices;
using com.quavovel.util;
using UnityEngine;

public class PhysicsController : BMonoBehaviour
{
	public PhysicsController()
	{
	}

	public void load(GameObject Obj)
	{
		UnityEngine.Object.Instantiate<GameObject>(Obj);
	}
}
