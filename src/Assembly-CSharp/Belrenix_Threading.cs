/*
 * On Start, useofLocking starts two threads, one running lockMethod1 and one running lockMethod2.
 * lockMethod1 increments the static lockint and the instance field d, and lockMethod2 increments
 * lockint. The main thread then increments lockint three more times. The backgroundWorker
 * coroutine runs Add on a new thread, waits 1.5 seconds, then attaches Minus and Add to a
 * BackgroundWorker and starts it.
 */
using System;
using System.Collections;
using System.Threading;
using System.Runtime.CompilerServices;
using System.ComponentModel;
using com.quavovel.util;
using UnityEngine;

public class Belrenix_Threading : BMonoBehaviour
{
	public delegate void myDelegate();
	myDelegate delg;
	public static event myDelegate event1;
	/// <summary>
	/// Static, so every instance and both worker threads share it; it starts at 1.
	/// </summary>
	static int lockint = 1;
	public Thread thread1;
	public Thread thread2;
	int d;
	UnityEngine.Object b = new UnityEngine.Object ();
	// Use this for initialization
	void Start(){
		useofLocking();
	}

	void useofLocking()
	{
		thread1 = new Thread(() =>
			{
				lockMethod1();
			});
		thread2 = new Thread(() =>
			{
				lockMethod2();
			});
		thread1.Start();
		thread2.Start();
		lockint++;
		lockint++;
		lockint++;
	}

	void lockMethod1() { lockint++; d++; }
	void lockMethod2() { lockint++; }


	IEnumerator backgroundWorker(){
		delg = new myDelegate(Add);
		thread1 = new Thread(delg.Invoke); thread1.Start();
		yield return new WaitForSeconds(1.5f);
		delg = new myDelegate(Minus);
		Debug.LogWarning("mybool is false");
		BackgroundWorker bg = new BackgroundWorker();
		bg.DoWork += (bg1, worker) => Minus();
		bg.RunWorkerCompleted += (bg1, worker) =>{
		};
		bg.RunWorkerAsync();
		bg.DoWork += (bg1, worker) => Add();
		bg.RunWorkerCompleted += (bg1, worker) =>{
		};
		bg.RunWorkerAsync();

	}
	void Add() { }
	void Minus() { }
	void Multiply() { }

}
