/*
 * Scrolls parallax layers forward only, with no clouds or sky. Each frame it moves a virtual
 * CamPos by Movespeed times frame time and passes the change to every ParalaxPlan. Start lays out
 * the plans against the action camera, sets this object's height and applies a first move, and
 * Update keeps moving. Instance is set in Awake.
 */
using UnityEngine;

public class ParalaxBackgroundRoad : MonoBehaviour {
	public static ParalaxBackgroundRoad Instance;

	public Camera Cam;
	public Transform ActionCamT;

	public ParalaxPlan[] Paralaxers;

	Vector2 Shift;
	[HideInInspector] public float CamPos;
	[HideInInspector] public float LastCamPos;

	Vector3 tmpV3;

	float max_y;
	float min_y;

	float gen_dist;

	public float Movespeed;

	

	// Use this for initialization
	void Start () {
		float screen_half_width = 12.9f * Cam.aspect * 0.5f;
		for (int i = 0; i < Paralaxers.Length; i++)
			Paralaxers[i].Init(ActionCamT.position, screen_half_width);			

		ResetPlans();
		MovePlans();
	}
	
	// Update is called once per frame
	void Update () {

		MovePlans ();

	}





	void Awake()
    {
		Instance = this;
    }

    public void Release()
    {
        if (Paralaxers != null)
        {
            foreach (ParalaxPlan p in Paralaxers)
                p.Release();
        }
    }

	public void SetSpeed (float t) 
	{
		Movespeed = t;
	}

	public float GetSpeed ()
    {
		return Movespeed;
    }


	public void ResetPlans()
	{
		tmpV3.y = ActionCamT.position.y;
		transform.position = tmpV3;
	}
	


	public void MovePlans()
    {
        CamPos += Time.deltaTime * Movespeed;

        // A negative Movespeed makes Shift.x negative, and the plans then leave their horizontal
        // position unchanged.
        Shift.x = CamPos - LastCamPos;


		for (int i=0; i < Paralaxers.Length; ++i)
			Paralaxers[i].MoveBackground(Shift, ActionCamT.position, Paralaxers[Paralaxers.Length-1].secondPlanParalax);

        LastCamPos = CamPos;
    }
}
