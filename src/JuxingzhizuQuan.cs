/*
 * Moves toward the player's current position at 4 units per second, re-aimed every frame.
 */
using UnityEngine;

public class JuxingzhizuQuan : MonoBehaviour {
	private float disTime = 4.3f;

	void Update(){
		Vector3 targetVec =  PlayerLogicManager.Instance().ThisTransform.position - transform.position;
		targetVec.Normalize();
		transform.Translate(targetVec*4*Time.deltaTime);
	}
}
