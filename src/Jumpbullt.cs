/*
 * On Start, gives the WeaponBase in its children the Player-tagged object's PlayerLogicManager as
 * owner.
 */
using UnityEngine;

public class Jumpbullt : MonoBehaviour {
	WeaponBase attacker;
	// Use this for initialization
	public void Start () {
		attacker = gameObject.GetComponentInChildren<WeaponBase>();
		attacker.Owner = GameObject.FindWithTag("Player").GetComponent<PlayerLogicManager>();
	}
}
