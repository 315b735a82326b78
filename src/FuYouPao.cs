/*
 * A short-lived companion that lives 20 seconds. Each frame it looks for the nearest Enemy-tagged
 * object within 10 units. When it has a target and its cooldown has run out, it turns, fires and
 * sets the cooldown to 0.5 s. Without a target it drifts to random points mirrored around the
 * player. It also runs back toward the player whenever it falls too far behind.
 */
using UnityEngine;
public class FuYouPao : MonoBehaviour {
	/// <summary>
	/// First shot waits 2 seconds; after that each shot sets this to 0.5.
	/// </summary>
	private float restTime = 2f;
	private float randomTime = 3f;
	private PlayerLogicManager ply;
	private Transform target;
	public Animation fuyoupaoAni;
	public GameObject shootBullt;
	public GameObject shootFire;
	private GameObject[] enemies;
	
	void Start() {
		ply = PlayerLogicManager.Instance();
		// Must be set before FuyouFindTarget, which reads hisTransform.position.
		hisTransform = transform;
		Destroy(gameObject,20f);
		
		FuyouFindTarget();
	}
	
	Transform hisTransform;
	
	private Vector3 faceTo = Vector3.zero;
	private bool FuCanMove;
	private bool canMoveStay;
	void Update()
	{
		restTime -= Time.deltaTime;
	 
		FuyouFindTarget();
		
		
		
		if(restTime < 0)
		{
			if(target)
			{
				canMoveStay = false;
				hisTransform.LookAt(target.position+Vector3.up);
				fuyoupaoAni.Play("attack");
				GameObject fire = Instantiate(shootFire,hisTransform.position + hisTransform.forward*0.4f,hisTransform.rotation) as GameObject;
				Destroy(fire,0.5f);
				GameObject bullet = Instantiate(shootBullt,hisTransform.position + hisTransform.forward*0.4f,hisTransform.rotation) as GameObject;
		
				Sword atker=bullet.GetComponentInChildren<Sword>();
				// Each bullet deals 20% of the player's current damage, read at the moment it is
				// fired.
				atker.Damage = ply.PlayerDamage * 0.2f; 
			

				Destroy(bullet,1.2f);
				restTime = 0.5f;
			}
			else
			{
				// Only counts down while the cooldown has elapsed and no enemy is in range.
				randomTime -= Time.deltaTime;
				fuyoupaoAni.Play("idle_show");
				if(randomTime < 0)
				{
					// Values 0–29 fall evenly into three bands: mirror across the player's x,
					// across its z, or through the player on both axes.
					int randomNumber = Random.Range(0,30);
					if(randomNumber < 10)
					{
						faceTo = new Vector3(2*ply.ThisTransform.position.x - hisTransform.position.x,hisTransform.position.y,hisTransform.position.z);
						float timemove = Vector3.Distance(hisTransform.position,ply.ThisTransform.position);
						canMoveStay = true;
						// The distance is reused as seconds until the next pick; at 3 units apart,
						// the next pick comes after 2.94 seconds.
						randomTime = timemove - 0.06f;
					}
					else if(randomNumber >= 10 && randomNumber <20)
					{
						faceTo = new Vector3(hisTransform.position.x,hisTransform.position.y,2*ply.ThisTransform.position.z - hisTransform.position.z);
						float timemove = Vector3.Distance(hisTransform.position,ply.ThisTransform.position);
						canMoveStay = true;
						randomTime = timemove - 0.06f;
					}

					else if(randomNumber >= 20 && randomNumber <30)
					{
						// Point reflection through the player: at x=1 with the player at x=3,
						// faceTo.x becomes 5, and likewise on z.
						faceTo = new Vector3(2*ply.ThisTransform.position.x - hisTransform.position.x,hisTransform.position.y,2*ply.ThisTransform.position.z - hisTransform.position.z);
						float timemove = Vector3.Distance(hisTransform.position,ply.ThisTransform.position);
						canMoveStay = true;
						randomTime = timemove - 0.06f;
					}
				}
			}
		}
		// Hysteresis: it starts running only beyond 2.8 units and stops only inside 1.3, so it
		// does not flicker between the two near one edge.
		if(Vector3.Distance(hisTransform.position,ply.ThisTransform.position) < 1.3f)
		{
			if(FuCanMove == true) FuCanMove = false;
		}
		else if(Vector3.Distance(hisTransform.position,ply.ThisTransform.position) > 2.8f)
		{
			if(FuCanMove == false) FuCanMove = true;
		}
		if(FuCanMove == true)
		{
			hisTransform.LookAt(ply.ThisTransform.position+Vector3.up);
			fuyoupaoAni.Play("run");
			hisTransform.Translate(Vector3.forward*Time.deltaTime*4);
		}
		
		if(canMoveStay)
		{
			// Drifts toward faceTo at 0.4 units per second. canMoveStay stays set until a shot
			// clears it.
			hisTransform.position += (faceTo - hisTransform.position).normalized*Time.deltaTime*0.4f;
		}
	}
	
	void OnDestroy()
	{
		ply = null;
	}
	
	private void FuyouFindTarget()
	{
		// Only enemies within 10 units count. Because of <=, a later enemy at an equal distance
		// replaces an earlier one.
		float tmpMinDistance = 10f;
		GameObject tmpEnemy = null;
		enemies = GameObject.FindGameObjectsWithTag("Enemy");
		Vector3 myPosition = hisTransform.position;

		foreach(GameObject go in enemies)
		{
			float tmpDistance = Vector3.Distance(myPosition,go.transform.position);
			if(tmpDistance <= tmpMinDistance)
			{
				tmpEnemy = go;
				tmpMinDistance = tmpDistance;
			}
		}
		
		if(tmpEnemy != null){
			target = tmpEnemy.transform;
			
		} else {
			target = null;
		} 
	}
}
