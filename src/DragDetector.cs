using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Makes this object follow a finger drag reported by EasyTouch. The start and end handlers are
/// empty, and the properties are only stored state.
/// </summary>
public class DragDetector : MonoBehaviour {

	private Transform startParent;
    public Vector3 startPosition { get; set; }
    public bool isInSlot { get; set; }
    public bool isCanDrag { get; set; }
    public bool isCanTapBack { get; set; }
    Vector3 positionDestination {get; set;}

    void Start () {
    }
	
	// Update is called once per frame
	void Update () {
        
    }

    /// <summary>
    /// Subscribes to EasyTouch drag events while enabled. OnDisable and OnDestroy both remove them,
    /// so a second removal is harmless.
    /// </summary>
    void OnEnable() {
		EasyTouch.On_DragStart += On_DragStart;
	    EasyTouch.On_Drag += On_Drag;
		EasyTouch.On_DragEnd += On_DragEnd;
	}
	
	// Unsubscribe
	void OnDisable() {
		EasyTouch.On_DragStart -= On_DragStart;
		EasyTouch.On_Drag -= On_Drag;
		EasyTouch.On_DragEnd -= On_DragEnd;
	}
	
	// Unsubscribe
	void OnDestroy(){
		EasyTouch.On_DragStart -= On_DragStart;
		EasyTouch.On_Drag -= On_Drag;
		EasyTouch.On_DragEnd -= On_DragEnd;
	}

    #region Drag event
    public void On_DragStart(Gesture gesture) {
	}

    public void On_Drag(Gesture gesture)
    {
        print("Drag");
        // Each drag event moves the object 20% of the way toward the finger's world point with z
        // fixed at 0. The gesture target is not checked. Example: at x 0 with the finger at x 10,
        // one call moves it to x 2.
        Vector3 position = Camera.main.ScreenToWorldPoint(gesture.position);
        transform.position = Vector3.Lerp(transform.position, new Vector3(position.x, position.y, 0), 0.2f);
    }

	public void On_DragEnd(Gesture gesture) {
	}

    #endregion
}
