/*
 * Serializable bag preview data kept entirely as strings: cred and diamond ranges, and gear and
 * ball card counts and rarities.
 */
using UnityEngine;
using System;

[Serializable]
public class RarityPredictionInfoInBag
{
public string credRange;
public string diamondRange;
public string gearCardCount;
public string gearRarity;
public string ballCardCount;
public string ballRarity;
}
