/*
 * A MonoBehaviour whose Start and Update bodies are empty, so adding it to a GameObject gives no
 * behaviour beyond being a component other code can look up.
 */
using System.Xml.Serialization;
using UnityEngine;
using com.quavovel.util;
using com.quavovel.bball.control.game;
using com.quavovel.bball.gs.chal;
using com.quavovel.bball.play.manager;
using com.quavovel.util.flogger;
using com.quavovel.bball.fwk.abs;
using com.quavovel.bball.util;
using com.quavovel.bball.gs;
using com.quavovel.bball.gs.data;
using com.quavovel.util.network.json;
using com.quavovel.bball.API;
using com.quavovel.bball.fwk.interfaces;
using UnityEngine.UI;
using com.quavovel.util.services;
using com.quavovel.bball.core;
using com.quavovel.bball.manager;
using com.quavovel.bball;
using com.quavovel.bball.data;
using UnityEngine.SceneManagement;

public class ShopBallInfoZone : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }
}
