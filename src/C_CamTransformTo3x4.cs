/*
 * Sets the main camera's orthographic size once in Awake, based on screen aspect and the current
 * scene from SceneLoader.
 */
using UnityEngine;

public class C_CamTransformTo3x4 : MonoBehaviour {
    int aspectRatio;

	void Awake () {
        // Aspect times 100, truncated: 4:3 gives 133 and 16:10 gives 160.
        aspectRatio = (int)(Camera.main.aspect * 100);
        if (aspectRatio > 130 && aspectRatio < 140)
        {
            // This 7 is the default for this aspect band; the scene checks below can replace it
            // with 11 or 9.
            Camera.main.orthographicSize = 7f;
            if (OBTAVEL_Prototype.SceneLoader.Instance.GetCurrentScene() == OBTAVEL_Prototype.Scenes.AllFight)
            {
                Camera.main.orthographicSize = 11f;
            }
            if (OBTAVEL_Prototype.SceneLoader.Instance.GetCurrentScene() == OBTAVEL_Prototype.Scenes.DressUp || 
                OBTAVEL_Prototype.SceneLoader.Instance.GetCurrentScene() == OBTAVEL_Prototype.Scenes.DressOff)
            {
                Camera.main.orthographicSize = 9f;
            }
        }
        // Only the AllFight scene changes size in this band; other scenes keep the size the camera
        // already has.
        if (aspectRatio > 155 && aspectRatio < 165)
        {
            if (OBTAVEL_Prototype.SceneLoader.Instance.GetCurrentScene() == OBTAVEL_Prototype.Scenes.AllFight)
            {
                Camera.main.orthographicSize = 10f;
            }
        }
    }
	
	void Update () {
		
	}
}
