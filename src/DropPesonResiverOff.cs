/*
 * Acts as a drop slot: accepts the object dragged from DragablePersOff only when the slot is empty
 * and the name and tag match, then reparents it here and raises ItemInPos with its name.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class DropPesonResiverOff : MonoBehaviour, IDropHandler{

	public delegate void Callback2(string name);
	public static event Callback2 ItemInPos;

	public GameObject itemPosition{

		get {
			if(transform.childCount > 0){
				return transform.GetChild(0).gameObject ;
			} else {
				return null;
			}
		}
	}
	// Use this for initialization
	void Awake () {

	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void OnDrop(PointerEventData eventData){

		// Unity's object-to-bool conversion makes this true when the slot has no child yet.
		if(itemPosition == false && DragablePersOff.itemBeginDragged != null){

			if(DragablePersOff.itemBeginDragged.name.Equals("body") && gameObject.CompareTag("Body")){

				SetParent(DragablePersOff.itemBeginDragged.name);

			}

			if(DragablePersOff.itemBeginDragged.name.Equals("mask") && gameObject.CompareTag("Head")){

				SetParent(DragablePersOff.itemBeginDragged.name);

			}

		}

	}

	private void SetParent(string nameDragableItem){
		
		// The reparenting is what DragablePersOff.OnEndDrag checks to skip its return tween.
		DragablePersOff.itemBeginDragged.SetActive(false);
		DragablePersOff.itemBeginDragged.transform.SetParent( transform );
		gameObject.GetComponent<SpriteRenderer>().enabled = true;

		if(ItemInPos != null){

			ItemInPos(nameDragableItem);
		}

	}
}
