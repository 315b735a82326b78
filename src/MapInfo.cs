/*
 * Holds a map's name, its position and the player's spawn position.
 */
using System;
using UnityEngine;

public class MapInfo
{
    public Vector3 PlayerSpawnPos { get; set; }
    public String Name { get; set; }
    public Vector3 MapPos { get; set; }
}
