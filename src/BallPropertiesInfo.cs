/*
 * Serializable integer ball stats; Sum is a plain field and is not computed from the others.
 */
using System;

[Serializable]
public class BallPropertiesInfo
{
    public int Speed;
    public int Accuracy;
    public int Streak;
    public int Sum;
}
