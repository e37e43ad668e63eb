/*
 * Moves a tapped object onto the Head- or Body-tagged target with a 0.5 s tween, as a tap
 * alternative to dragging. A tap is taken only while C_LevelControllerOff.canTap is true, and both
 * canTap and canDrug stay off until the tween completes. On completion the target's sprite is
 * shown, this sprite is hidden and ItemInPos is raised with the object's name.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening;

public class TapablePersOff : MonoBehaviour, IPointerDownHandler {

	public static GameObject itemBeginTapable;

	private GameObject body, head;

	private Transform startParent;

	private SpriteRenderer sprite;
	private float speed;

	public delegate void Callback2(string name);
	public static event Callback2 ItemInPos;

	public delegate void Callback();
	public static event Callback MaskTookOff;
	public static event Callback BodyTookOff;

	public Vector3 startPosition{ get;set;}

	public void Awake(){
		
	}

	void OnEnable(){
		DragablePersOff.StopMove += On_StopMove;
	}
	
	void OnDisable(){
		DragablePersOff.StopMove -= On_StopMove;
	}

	private void On_StopMove(){
		
		// Kills every DOTween tween, not just this object's, so a tap move in flight halts and its
		// OnComplete does not run.
		DOTween.KillAll ();
	}
	
	public void OnPointerDown(PointerEventData eventData){

		// Looked up on every press, so the tagged targets must exist in the scene at tap time.
		sprite = gameObject.GetComponent<SpriteRenderer> ();

		body = GameObject.FindGameObjectWithTag ("Body");
		head = GameObject.FindGameObjectWithTag ("Head");

		if (C_LevelControllerOff.Instance.canTap) {

			C_LevelControllerOff.Instance.canTap = false;

			itemBeginTapable = gameObject;
			startPosition = transform.localPosition;
			startParent = transform.parent;
			
			
			// Any name beginning with mask, e.g. mask_1, goes to head; every other name goes to
			// body.
			if(itemBeginTapable.name.StartsWith ("mask")){
				
				C_LevelControllerOff.Instance.canDrug = false;

				sprite.enabled = true;

				PostEventTookOff();

				Move (head);
				
				
			} else{
				
				C_LevelControllerOff.Instance.canDrug = false;

				sprite.enabled = true;
				
				PostEventTookOff();

				Move (body);

			}
			
		}
	}
	
	private void Move(GameObject destination){

		itemBeginTapable.transform.DOMove(destination.transform.position, 0.5f).OnComplete(delegate(){
			
			C_LevelControllerOff.Instance.canDrug = true;
			C_LevelControllerOff.Instance.canTap = true;
			
			destination.gameObject.GetComponent<SpriteRenderer>().enabled = true;

			sprite.enabled = false;
			
			PostEvent(itemBeginTapable.name);
			
			itemBeginTapable = null;

		});

	}


	private void PostEvent(string nameItem){

		if(ItemInPos != null){
			
			ItemInPos(nameItem);
		}
		
	}

	private void PostEventTookOff(){
		
		if(itemBeginTapable.name.Equals("body") && BodyTookOff != null){
			BodyTookOff();
		}
		
		if(itemBeginTapable.name.Equals("mask") && MaskTookOff != null){
			MaskTookOff();
		}
	}


}
