/*
 * A singleton whose StartEngine and Start are empty; checkMemory forces garbage collection and
 * logs its call count.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using UnityEngine.UI;
using com.quavovel.util;
using com.quavovel.bball.api;
using SocketIO;
using com.quavovel.bball.manager;
using com.quavovel.bball.dto;
using com.quavovel.bball.model;
using com.quavovel.bball.util;
using ProjectPureBasketball.DataContainers;
public class MemoryManagement : Singleton<MemoryManagement>
{
    List<GameObject> mObj;

    int secondCounter = 0;
    public void StartEngine(){
		
	}	

    // Use this for initialization
    void Start ()
    {
	}

    void checkMemory()
    {
        // This method call the Garbage collector to collect all the unused memory.
        if (secondCounter++ % 10 == 0)
        {
            GC.Collect();
            Debug.LogError("GC collected on: " + secondCounter);
            if (secondCounter%21==0)
            {
                GC.Collect();
            }

        }
    }
}
