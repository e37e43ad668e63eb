/*
 * Moves and zooms the main camera with DOTween tweens in reaction to static events raised by
 * fight, boss and road controllers. OnEnable subscribes each handler and OnDisable removes the
 * same set, so handlers run only while this component is enabled. Each handler starts a tween on
 * Camera.main's orthographic size, position or shake.
 */
using UnityEngine;
using DG.Tweening;
using OBTAVEL.HundredDays;

public class C_CamMove : MonoBehaviour {


	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	/// <summary>
	/// Every += here has a matching -= in OnDisable; a handler added to one list must be added to
	/// the other.
	/// </summary>
	protected virtual void OnEnable()
	{
		Fight_Controller.HeroWin += CamMoveToRight;
		AllFightController.MoveCam += CamMoveAllFight;
		AllFightController.MoveCamBack += CamMoveAllFightBack;
        ABossFight.BossFailEndSpeak += CamMoveBack;
        C_MainBoss.CamShake += CamShake;
        RoadController.MoveToRoad += CamMovePlaygroundRoad;
        C_RoadMyltController.MoveToRoad += CamMovePlaygroundRoad;

    }

	protected virtual void OnDisable()
	{
		Fight_Controller.HeroWin -= CamMoveToRight;
		AllFightController.MoveCam -= CamMoveAllFight;
		AllFightController.MoveCamBack -= CamMoveAllFightBack;
        ABossFight.BossFailEndSpeak -= CamMoveBack;
        C_MainBoss.CamShake -= CamShake;
        RoadController.MoveToRoad -= CamMovePlaygroundRoad;
        C_RoadMyltController.MoveToRoad -= CamMovePlaygroundRoad;
    }

	void CamMoveToRight()
	{
		Camera.main.DOOrthoSize(4.6f, 3.0f);
		Camera.main.transform.DOMoveX(6, 2f);
	}

    void CamMoveBack()
    {
        Camera.main.DOOrthoSize(6.5f, 3.0f);
        Camera.main.transform.DOMoveX(0, 2f);
    }

    void CamMoveAllFight()
	{

		// Aspect is scaled by 100 and truncated, e.g. 4:3 gives 1.333 and so 133, which falls in
		// 131..139 and shifts the camera 1.3 units left.
		int aspectRatio = (int)(Camera.main.aspect * 100);
		if (aspectRatio > 130 && aspectRatio < 140) {
			Camera.main.transform.DOMove(new Vector3(-1.3f, 0f, -10), 3.0f);
		} else {
			Camera.main.transform.DOMove(new Vector3(0f, 0f, -10), 3.0f);
		}
	}	 

	void CamMoveAllFightBack(Vector3 pos)
	{
		// The camera ends 2 units below the given point, with z kept at -10.
		Camera.main.transform.DOMove(new Vector3(pos.x, pos.y -2, -10), 3.0f);
	}

    void CamShake()
    {
        Camera.main.DOShakePosition(1.0f, 1, 10, 90);
    }

    void CamMovePlaygroundRoad(Vector3 pos)
    {
        // The camera ends 5 units left of pos.x, at y 0 and z -10.
        Camera.main.transform.DOMove(new Vector3(pos.x - 5, 0, -10), 3.0f);
    }

}
