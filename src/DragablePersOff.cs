/*
 * Lets this object be dragged with the pointer, gated by C_LevelControllerOff's canDrug flag.
 * OnBeginDrag records the object in the shared static itemBeginDragged, which DropPesonResiverOff
 * reads on drop, and raises StopMove plus BodyTookOff or MaskTookOff by name. If no receiver has
 * reparented the object by OnEndDrag, MoveBack tweens it home and raises the matching BackOff
 * event; otherwise further dragging is turned off.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening;

public class DragablePersOff : MonoBehaviour, IBeginDragHandler, IDragHandler,IEndDragHandler {

	public static GameObject itemBeginDragged;

	private SpriteRenderer sprite;
	private BoxCollider2D boxCol;

	private Transform startParent;

	public delegate void Callback();
	public static event Callback StopMove;
	public static event Callback MaskTookOff;
	public static event Callback BodyTookOff;

	public static event Callback MaskBackOff;
	public static event Callback BodyBackOff;

	public Vector3 startPosition{ get;set;}
	public bool isInSlot{ get; set;}
	public bool isCanDrag{get; set;}
	public bool isCanTapBack{ get; set;}

	private Vector3 positionDestination {get; set;}

	public void Awake(){
		startPosition = transform.position;

		sprite = gameObject.GetComponent<SpriteRenderer> ();
		boxCol = gameObject.GetComponent<BoxCollider2D> ();

		isCanDrag = true;

	}

	public void OnBeginDrag(PointerEventData eventData){

		if (C_LevelControllerOff.Instance.canDrug) {

			if(StopMove != null){

				StopMove();
			}
			sprite.enabled = true;
			// Collider off so pointer raycasts reach the receiver underneath instead of this
			// object.
			boxCol.enabled = false;
				
			itemBeginDragged = gameObject;

			startParent = itemBeginDragged.transform.parent;

			PostEventTookOff();

		}
	}

	public void OnDrag(PointerEventData eventData){

		if (C_LevelControllerOff.Instance.canDrug && itemBeginDragged != null) {

			Vector3 mp = Camera.main.ScreenToWorldPoint (Input.mousePosition);
			
			// Moves 10% of the remaining gap per drag event, e.g. 5 units away becomes 4.5, so the
			// object trails the pointer; z is pinned to 0.
			itemBeginDragged.transform.position = Vector3.Lerp (itemBeginDragged.transform.position, new Vector3(mp.x, mp.y, 0), 0.1f);

		}
	}


	public void OnEndDrag(PointerEventData eventData){

		if (C_LevelControllerOff.Instance.canDrug && itemBeginDragged != null) {

			C_LevelControllerOff.Instance.canTap = true;

			// An unchanged parent means no DropPesonResiverOff accepted the drop.
			if(itemBeginDragged.transform.parent == startParent){

				MoveBack();
				boxCol.enabled = true;

			} else {

				isCanDrag = false;

			}
		}
	}

	public void MoveBack(){
		
		// Both flags stay false for the 0.5 s return tween, blocking new drags and taps until
		// OnComplete restores them.
		C_LevelControllerOff.Instance.canDrug = false;
		C_LevelControllerOff.Instance.canTap = false;
		
		itemBeginDragged.transform.DOMove(startPosition, 0.5f).OnComplete (delegate() {

			C_LevelControllerOff.Instance.canDrug = true;
			C_LevelControllerOff.Instance.canTap = true;
			
			PostEventBackOff();

			sprite.enabled = false;
			
			itemBeginDragged = null;

		});
		
	}

	private void PostEventTookOff(){

		if(itemBeginDragged.name.Equals("body") && BodyTookOff != null){
			BodyTookOff();
		}

		if(itemBeginDragged.name.Equals("mask") && MaskTookOff != null){
			MaskTookOff();
		}
	}

	private void PostEventBackOff(){

		if(itemBeginDragged.name.Equals("body") && BodyBackOff != null){
			BodyBackOff();
		}
		
		if(itemBeginDragged.name.Equals("mask") && MaskBackOff != null){
			MaskBackOff();
		}
	}
	
	
}
