/*
 * A 10-second hazard that deals 70 damage to the player at most once per second while the player
 * is within 2 units.
 */
using UnityEngine;

public class JuxingzhizhuPoison_be : MonoBehaviour {

	private PlayerLogicManager playerlogic;
	/// <summary>
	/// Starts at 0, so a player already in range is hit on the first frame.
	/// </summary>
	private float hurtTime;
	private int HurtValue = 70;
	
	void Start(){
		playerlogic = PlayerLogicManager.Instance();

		Destroy(gameObject,10);
	}
	
	void OnDestroy()
	{
		playerlogic = null;
	}
	
	void Update(){
		hurtTime -= Time.deltaTime;
		if(hurtTime<=0){
			if((playerlogic.transform.position - transform.position).magnitude <=2){
				playerlogic.RegDamage(HurtValue, null);
				hurtTime=1;
			}
				
		}
	}
}
