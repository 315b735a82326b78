/*
 * A chain of spawners: after 1 second each spawns a copy 2 units ahead with idex+1 and the same
 * aw, then destroys itself.
 */
using UnityEngine;

public class duyeshouhuoyanpenquan : MonoBehaviour {
	public GameObject penquan;
	public int idex = 1;
	float waitTime = 1;
	
	public IObjectEW aw;
	void Update () {
		waitTime-=Time.deltaTime;
		if(waitTime<0){
			// Starting from idex 1 this yields five segments, 2 units and 1 second apart; the one
			// with idex 5 spawns nothing.
			if(idex<5){
				GameObject new_weapon =Instantiate(penquan, transform.position+2*transform.forward, transform.rotation) as GameObject;
				new_weapon.GetComponent<duyeshouhuoyanpenquan>().idex = idex +1;

				new_weapon.GetComponent<duyeshouhuoyanpenquan>().aw = aw;
			}
				
			Destroy(gameObject);
		}
	}
}
