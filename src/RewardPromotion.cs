/*
 * Serializable holder for a single float multiplier.
 */
using UnityEngine;
using System;

[Serializable]
public class RewardPromotion {
    public float multiplier;
}
