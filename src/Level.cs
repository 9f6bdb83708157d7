/*
 * Serializable level entry holding its xpRequired threshold.
 */
using UnityEngine;
using System;

[Serializable]
public class Level {
    public int xpRequired; 
}
