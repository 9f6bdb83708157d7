/*
 * Holds team setup references: male, female and AI player prefabs, two team parent transforms with
 * their player lists, and the user and AI avatars with their zones. Resetting the zone does
 * nothing.
 */
using System.Collections.Generic;
using com.quavovel.data;
using com.quavovel.util;
using UnityEngine;

public class TeamZone : BZone
{
    public GameObject playerMalePrefab, playerFemalePrefab, playerMaleAiPrefab, playerFemaleAiPrefab;
    public Transform team1, team2;

    public List<GameObject> playersTeam1;

    public List<GameObject> playersTeam2;

    public GameObject userAvatar, aiAvatar;
    public PlayerAvatarZone userZone, aiZone;

    public override void resetZoneState()
    {
    }
}
