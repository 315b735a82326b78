using UnityEngine;

public class FreeCoinManager : MonoBehaviour {
	public GameObject notice;
	
	// Use this for initialization
	void Start (){
	}
}
