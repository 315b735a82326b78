/*
 * When the Player-tagged collider enters, it sets the player's jiansutime to -1, destroys the
 * effect held by the linked zhaozehezi and puts speed and shootspeed back to 5.
 */
using UnityEngine;

public class Huifuyichangzhuangtai : MonoBehaviour {
	private PlayerLogicManager pplm;
	public zhaozehezi oblero;

	void Update(){
		// Fetched lazily in Update, so an entry before the first Update has no effect.
		if(!pplm){
			pplm = PlayerLogicManager.Instance();
		}
	}

	void OnDestroy()
	{
		pplm = null;
	}
		
	public void OnTriggerEnter(Collider other){
		if(other.transform.tag == "Player"){
			if(pplm){
				pplm.jiansutime = -1;
				
				if(oblero.jiansueffect){
					Destroy(oblero.jiansueffect);
				}
				
				pplm.speed = 5;
				pplm.shootspeed = 5;
			}
				
		}
	}
}
