/*
 * Scene component that makes sure it has a collider, waits waitingTime seconds, and then starts
 * Touch3DManager checking with its own camera or the main camera. It exposes 3D touch and tap
 * callbacks that invoke inspector-assigned UnityEvents.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Events;
using com.quavovel.bball.play.manager;
using com.quavovel.util;
using com.quavovel.bball.util;

public class Receive3DTouch : Singleton<Receive3DTouch>
{
    public Camera touchCamera;

    public UnityEvent touchEvent;

    public UnityEvent tapEvent;

	public float waitingTime;

	[HideInInspector]
	public int id;

    IEnumerator Start()
    { 
        // A BoxCollider is added only when no collider exists.
        if (GetComponent<Collider>() == null)
        {
            gameObject.AddComponent<BoxCollider>();
        }

		yield return new WaitForSeconds(waitingTime);

        if (touchCamera)
        {
			Singleton<Touch3DManager>.Instance.startChecking(touchCamera);
        }
        else
        {
			Singleton<Touch3DManager>.Instance.startChecking(Camera.main);
        }
    }

    public void On3DTouch()
    {
        touchEvent.Invoke();
    }

    public void On3DTap()
    {
        tapEvent.Invoke();
    }
}
