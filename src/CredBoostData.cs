/*
 * Serializable cred boost settings: a currency, a HoursMaxMultiplier float, two description texts,
 * and the sprites for the OK and Claim buttons.
 */
using UnityEngine;
using System;
using com.quavovel.bball.util;

[Serializable]
public class CredBoostData 
{
    public CurrencyType currencyType;
    public float HoursMaxMultiplier;
    public string ClaimDescription;
    public string TimeRemainingDescription;
    public Sprite OK_Button;
    public Sprite Claim_Button;
}
