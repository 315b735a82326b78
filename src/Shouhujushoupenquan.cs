using UnityEngine;

public class Shouhujushoupenquan : MonoBehaviour {
	public MoveThis[] his;
	float waitTime = 0.8f;
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		waitTime -= Time.deltaTime;
		// Enables every mover once 0.8 seconds have passed.
		if(waitTime<0){
			for(int i =0;i<his.Length;i++) his[i].enabled = true;
		}
	}
}
