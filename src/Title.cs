/*
 * Serializable player title: name, required level and daily cred bonus.
 */
using UnityEngine;
using System;

[Serializable]
public class Title {
    public string name;
    public int levelRequired; 
    public int dailyCredBonus; 
}
