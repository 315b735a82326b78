using UnityEngine;

/// <summary>
/// Keeps the count of live enemies: spawners add to it and EnemyController.ReturnToPool takes one off.
/// </summary>
public class EnemyManager : MonoBehaviour
{
    public int _curentEnemyCount;
}
