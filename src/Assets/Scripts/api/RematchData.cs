/*
 * Serializable request body holding a CID and a Task; the constructor that takes a task leaves CID
 * null.
 */
using UnityEngine;
using System;

using com.quavovel.bball.manager;
using com.quavovel.bball.data;
using com.quavovel.util;

namespace com.quavovel.bball.api {
[Serializable]
public class RematchData {
    public string CID;
    public string Task;

    public RematchData()
    {}

    public RematchData(string task) {
        Task = task;
    }
}
}
