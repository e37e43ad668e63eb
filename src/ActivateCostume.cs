using UnityEngine;

public class ActivateCostume : MonoBehaviour {
	
	BoxCollider2D coll;
	
	// Use this for initialization
	void Start () {
		
		coll = gameObject.GetComponent<BoxCollider2D>();
	}
	
	// Update is called once per frame
	void Update () {
		
		
	}
	
	void OnEnable(){
		
		C_RacconDressControl.PeppaInPos += ActivateColl;
		
		
	}
	
	void OnDisable(){
		
		
		C_RacconDressControl.PeppaInPos -= ActivateColl;
		
	}
	
	void ActivateColl(){
		
		coll.enabled = true;
		
	}
}
