/*
 * One-shot trigger: when something carrying PlayerLogicManager enters, every Enemy-tagged object
 * gets an idle distance of 1000 and the father object is destroyed.
 */
using UnityEngine;

public class FenceManager : MonoBehaviour { 

	private bool enable = false;
	public GameObject father;
	
	void Awake()
	{
		enable = true;
	}
	
	public void OnTriggerEnter(Collider other)
	{
		if(!enable) {return;}
		PlayerLogicManager player = other.gameObject.GetComponent<PlayerLogicManager>(); 
		if(player != null)
		{	
			GameObject[] enemies = GameObject.FindGameObjectsWithTag("Enemy");
			foreach(GameObject enemy in enemies)
			{
				enemy.GetComponent<EnemyController>()._idleDistance = 1000;
			}
			// Destroy only completes at the end of the frame, so clearing the flag stops a second
			// entry in the same frame from repeating this.
			enable = false;
			Destroy(father);
		}
	}
}
