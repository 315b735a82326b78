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
		// Works once: the first player contact makes every enemy aggro, then removes the fence.
		if(!enable) {return;}
		PlayerLogicManager tem = other.gameObject.GetComponent<PlayerLogicManager>(); 
		if(tem != null)
		{	
			GameObject[] om = GameObject.FindGameObjectsWithTag("Enemy");
			foreach(GameObject em in om)
			{
				em.GetComponent<EnemyController>()._idleDistance = 1000;
			}
			tem = null;
			enable = false;
			Destroy(father);
		}
	}
}
