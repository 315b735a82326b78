using UnityEngine;

public class zhaozehezi : MonoBehaviour {
	private PlayerLogicManager pll;
	float tt;
	public GameObject jiashu;
	public GameObject jiansueffect;
	float aTOa = 1f;
	
	void Update () {
		
		if(!pll){
			pll = PlayerLogicManager.Instance();
		}
		
		// tt is the delay after exit: 3 seconds, then the slow effect is removed.
		if(tt>0){
			tt-=Time.deltaTime;
		}
		else if(tt<0){
			if(jiansueffect){
				Destroy(jiansueffect);
				tt = 0;
			}
		}
		
		// The slow holds while the effect exists: 2.5 for both speeds, otherwise 5, written every
		// frame.
		if(jiansueffect != null)
		{
			pll.shootspeed = 2.5f;
			pll.speed = 2.5f;
		}else{
			pll.speed = 5;
			pll.shootspeed = 5;
		}

	}
	
	void OnDestroy(){
		pll = null;
	}
	
	public void OnTriggerStay(Collider other){
		if(other.gameObject.CompareTag("Player")){
			// Deals 100 damage for each second spent inside.
			aTOa -= Time.deltaTime;
			if(aTOa< 0){
				if(pll){
					pll.RegDamage(100,"haha");
				}
				aTOa=1;
				
			}
		}
	}
	
	public void OnTriggerEnter(Collider other){
		if(other.gameObject.CompareTag("Player")){
			// Entering again cancels a pending removal.
			tt=0;

			if(!jiansueffect){
				jiansueffect = GameObject.Instantiate(jiashu,pll.ThisTransform.position,Quaternion.identity) as GameObject;
					jiansueffect.transform.parent = pll.ThisTransform;
			}
			
			
		}
	}
	
	
	public void OnTriggerExit(Collider other){
		if(other.gameObject.CompareTag("Player")){
			tt=3f;
		}
	}
	
}
