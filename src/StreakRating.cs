/*
 * Serializable streak settings: a tier number plus toFlame and onMiss integers.
 */
using System;

[Serializable]
public class StreakRating
{
    public int tier;
    public int toFlame;
    public int onMiss;
}
