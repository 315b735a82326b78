using UnityEngine;

public class zhaozehezi : MonoBehaviour {
	private PlayerLogicManager pll;
	float exitDelay;
	public GameObject jiashu;
	public GameObject jiansueffect;
	float hurtTime = 1f;
	bool slowed;
	
	void Update () {
		
		if(!pll){
			pll = PlayerLogicManager.Instance();
		}
		
		// exitDelay counts down after exit: 3 seconds, then the slow effect is removed.
		if(exitDelay>0){
			exitDelay-=Time.deltaTime;
		}
		else if(exitDelay<0){
			if(jiansueffect){
				Destroy(jiansueffect);
				exitDelay = 0;
			}
		}
		
		// The slow holds while the effect exists: 2.5 for both speeds, written every frame; once it
		// is gone, both go back to 5 a single time, so another zone's slow is left alone.
		if(jiansueffect != null)
		{
			pll.shootspeed = 2.5f;
			pll.speed = 2.5f;
			slowed = true;
		}else if(slowed){
			pll.speed = 5;
			pll.shootspeed = 5;
			slowed = false;
		}

	}
	
	// A zone that goes while its slow is on takes the slow with it.
	void OnDestroy(){
		if(jiansueffect){
			Destroy(jiansueffect);
			pll.speed = 5;
			pll.shootspeed = 5;
		}
		pll = null;
	}
	
	public void OnTriggerStay(Collider other){
		if(other.gameObject.CompareTag("Player")){
			// Deals 100 damage for each second spent inside.
			hurtTime -= Time.deltaTime;
			if(hurtTime< 0){
				if(pll){
					pll.RegDamage(100,"haha");
				}
				hurtTime=1;
				
			}
		}
	}
	
	public void OnTriggerEnter(Collider other){
		if(other.gameObject.CompareTag("Player")){
			// Entering again cancels a pending removal.
			exitDelay=0;

			if(!jiansueffect){
				jiansueffect = GameObject.Instantiate(jiashu,pll.ThisTransform.position,Quaternion.identity) as GameObject;
					jiansueffect.transform.parent = pll.ThisTransform;
			}
			
			
		}
	}
	
	
	public void OnTriggerExit(Collider other){
		if(other.gameObject.CompareTag("Player")){
			exitDelay=3f;
		}
	}
	
}
