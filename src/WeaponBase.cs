/*
 * Base component for weapons, holding only a PlayerLogicManager reference named Owner.
 */
using UnityEngine;

public class WeaponBase : MonoBehaviour
{
    public PlayerLogicManager Owner;
}
