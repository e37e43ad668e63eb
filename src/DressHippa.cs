/*
 * Reveals a whole costume set at once: each of five C_LevelControllerOff Activate events enables
 * every SpriteRenderer in its matching Inspector-assigned array. Subscriptions exist only while
 * the component is enabled. DectivateCostum disables all five arrays in one pass.
 */
using UnityEngine;

public class DressHippa : MonoBehaviour {

	public SpriteRenderer[] ironElements;
	public SpriteRenderer[] hulkElements;
	public SpriteRenderer[] spiderElements;
	public SpriteRenderer[] batElements;
	public SpriteRenderer[] superElements;


	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnEnable(){

		C_LevelControllerOff.ActivateIron += ActivateIron;
		C_LevelControllerOff.ActivateHulk += ActivateHulk;
		// ActivateBat also drives BatCostumeOff and HideDressOff, so all three react to the same
		// event.
		C_LevelControllerOff.ActivateBat += ActivateBat;

		C_LevelControllerOff.ActivateSpider += ActivateSpider;
		C_LevelControllerOff.ActivateSuper += ActivateSuper;
	}

	void OnDisable(){

		C_LevelControllerOff.ActivateIron -= ActivateIron;
		C_LevelControllerOff.ActivateHulk -= ActivateHulk;
		C_LevelControllerOff.ActivateBat -= ActivateBat;

		C_LevelControllerOff.ActivateSpider -= ActivateSpider;
		C_LevelControllerOff.ActivateSuper -= ActivateSuper;

	}

	void ActivateIron(){

		// An empty array makes this a no-op; a null slot in the array throws when its enabled flag
		// is set.
		foreach (SpriteRenderer render in ironElements) {

			render.enabled = true;
		}
	}

	void ActivateHulk(){
		
		foreach (SpriteRenderer render in hulkElements) {
			
			render.enabled = true;
		}
	}

	void ActivateSpider(){

		foreach (SpriteRenderer render in spiderElements) {
			
			render.enabled = true;
		}
	}

	void ActivateSuper(){
		
		foreach (SpriteRenderer render in superElements) {
			
			render.enabled = true;
		}
	}

	void ActivateBat(){
		
		foreach (SpriteRenderer render in batElements) {
			
			render.enabled = true;
		}
	}

	/// <summary>
	/// Hides every piece of all five sets regardless of which one is showing.
	/// </summary>
	void DectivateCostum(){
		
		foreach (SpriteRenderer render in ironElements) {
			
			render.enabled = false;
		}

		foreach (SpriteRenderer render in hulkElements) {
			
			render.enabled = false;
		}

		foreach (SpriteRenderer render in spiderElements) {
			
			render.enabled = false;
		}

		foreach (SpriteRenderer render in superElements) {
			
			render.enabled = false;
		}

		foreach (SpriteRenderer render in batElements) {
			
			render.enabled = false;
		}

	}
}
