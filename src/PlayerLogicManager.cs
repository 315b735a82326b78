using UnityEngine;

/// <summary>
/// The player's numbers that enemies, traps and the turret read and change.
/// </summary>
public class PlayerLogicManager : MonoBehaviour
{
    private static PlayerLogicManager _instance;

    public Transform ThisTransform;
    public int HitPoint;
    public int PlayerDamage;
    public float speed = 5;
    public float shootspeed = 5;
    public float jiansutime;
    public Transform _target;

    public static PlayerLogicManager Instance()
    {
        return _instance;
    }

    void Awake()
    {
        _instance = this;
        ThisTransform = transform;
    }

    /// <summary>
    /// HitPoint falls by damage and stops at 0. effect names the hit effect, which shows nothing here.
    /// </summary>
    public void RegDamage(int damage, string effect)
    {
        HitPoint = HitPoint > damage ? HitPoint - damage : 0;
    }
}
