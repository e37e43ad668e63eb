/*
 * Scrolls a set of parallax layers from a virtual position, not from camera movement. Each frame
 * CamPos moves by Movespeed times frame time, backward when goBack is set, and the change for that
 * frame goes to every ParalaxPlan along with the action camera position. Start lays out the plans,
 * snaps this object to camera height and applies one move. Optional clouds are initialised in
 * Start and ticked after the layers each frame.
 */
using UnityEngine;

public class ParalaxBackground : MonoBehaviour {
	public static ParalaxBackground Instance;

	public CloudsControler Clouds;

	public Camera Cam;
	public Transform ActionCamT;

	public ParalaxPlan[] Paralaxers;

	Vector2 Shift;
	public float CamPos;
	public float LastCamPos;

	Vector3 tmpV3;

	float max_y;
	float min_y;

	float gen_dist;

	public bool goBack;
	public float Movespeed;

	public SpriteRenderer Sky;
	public Sprite BlueSky;

	public enum BackGroundColor
    {
		Green, 
		Orange, 
		Blue, 
		Purple
    }


    void Awake()
    {
		// The last instance to wake becomes the shared Instance.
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

	// Use this for initialization
	void Start () {
		// At an aspect of 1.6 this is 12.9 × 1.6 × 0.5 = 10.32 units.
		float screen_half_width = 12.9f * Cam.aspect * 0.5f;
		for (int i = 0; i < Paralaxers.Length; i++)
			Paralaxers[i].Init(ActionCamT.position, screen_half_width);			

		ResetPlans();
		MovePlans();

		if (Clouds != null)
		{
			Clouds.Init();
		}
	}

	public void SetUp(BackGroundColor color)
    {
		for (int i = 0; i < 3; i++)
		{
			Paralaxers[i].Sprites = OBTAVEL_Prototype.Utils.CopyArray(Paralaxers[i].Sprites);
		}
		if (Sky != null)
        {
			Sky.sprite = BlueSky;
        }
    }


	public void ResetPlans()
	{
		tmpV3.y = ActionCamT.position.y;
		transform.position = tmpV3;
	}
	
	// Update is called once per frame
	void Update () {
        if (!goBack)
		  MovePlans ();
        else
		  MovePlansBack();

		if (Clouds != null)
			Clouds.Process();
	}

	public void MovePlans()
    {
        CamPos += Time.deltaTime * Movespeed;

        // Only x is ever set, so the plans see shift.y as 0. At Movespeed 2 and a 0.02 s frame,
        // Shift.x is 0.04.
        Shift.x = CamPos - LastCamPos;


		for (int i=0; i < Paralaxers.Length; ++i)
			Paralaxers[i].MoveBackground(Shift, ActionCamT.position, Paralaxers[Paralaxers.Length-1].secondPlanParalax);

        LastCamPos = CamPos;
    }

	public void MovePlansBack()
    {
        CamPos -= Time.deltaTime * Movespeed;

        Shift.x = CamPos - LastCamPos;


		for (int i=0; i < Paralaxers.Length; ++i)
			Paralaxers[i].MoveBackgroundBack(Shift, ActionCamT.position, Paralaxers[Paralaxers.Length-1].secondPlanParalax);

        LastCamPos = CamPos;
    }
}
