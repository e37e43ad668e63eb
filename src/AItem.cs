/*
 * Toggles this object's SpriteRenderer on in On_Activate and off in On_Deactivate.
 */
using UnityEngine;

public class AItem : MonoBehaviour, IHideItem, IShowItem {

	public void On_Activate(){

		gameObject.GetComponent<SpriteRenderer>().enabled = true;
	}

	public void On_Deactivate(){

		gameObject.GetComponent<SpriteRenderer>().enabled = false;
	}
}
