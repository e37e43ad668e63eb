/*
 * Counts DropPesonResiver.DogOneItemDressed reports, and on the fourth raises AllDressUp and sets
 * the Animator's Jump bool; SlideEnd separately raises SlideFinished to its listeners.
 */
using UnityEngine;

public class C_DogDressControl : MonoBehaviour {

	public delegate void Callback();
	
	public static event Callback AllDressUp;
	public static event Callback SlideFinished;

	private Animator dogAnim;

	private int currentItemsCount;
	private int maxInemsCount = 4;

	// Use this for initialization
	void Start () {

		dogAnim = GetComponent<Animator> ();
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnEnable(){
		
		DropPesonResiver.DogOneItemDressed += IncrementDressedItems;
		
	}
	
	void OnDisable(){
		
		DropPesonResiver.DogOneItemDressed -= IncrementDressedItems;
	}

	void IncrementDressedItems(){

		currentItemsCount++;

		// Equality rather than >= makes this fire once per component: a fifth report makes the
		// count 5, which matches nothing.
		if (currentItemsCount == maxInemsCount) {

			if(AllDressUp != null){

				AllDressUp();
			}
			SlideDown();
		}
	}

	void SlideDown(){

		dogAnim.SetBool ("Jump", true);
	}

	void SlideEnd(){

		if(SlideFinished != null){
			
			SlideFinished();
		}
	}


}
