/*
 * Flies to the point just above where the player stood at Start, then leaves a bombLuodi object
 * 0.3 below wherever it is destroyed.
 */
using UnityEngine;

public class ZibaozhizhuBomb : MonoBehaviour {
	public GameObject bombLuodi;
	public Vector3 targetPos;
	public Vector3 startPos;
	Vector3 v;

	void Start () {
		targetPos = PlayerLogicManager.Instance().ThisTransform.position + new Vector3(0,0.2f,0);
		startPos = transform.position;
		v = targetPos - startPos;
	}
	
	void Update () {
		if((targetPos - transform.position).magnitude>0.05f){
			// Steps 0.1 units per frame, with no deltaTime factor, and stops once within 0.05
			// units.
			transform.position = Vector3.MoveTowards(transform.position,targetPos,0.1f);
		} else {
			Destroy(gameObject);
		}
	}
	
	void OnDestroy(){
		if(bombLuodi){
			Instantiate(bombLuodi,transform.position + new Vector3(0,-0.3f,0),Quaternion.identity);
		}
	}
}
