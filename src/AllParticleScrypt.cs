/*
 * When this object's particles hit something carrying an AAllFightBossController, that boss loses
 * health and shows a spark splash.
 */
using UnityEngine;

public class AllParticleScrypt : MonoBehaviour
{

    private Transform splashPos;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnParticleCollision(GameObject other)
    {

        if (other != null)
        {
            // The splash uses the hit object's own position, not the particle's contact point.
            splashPos = other.gameObject.GetComponent<Transform>();
            if (other.gameObject.GetComponent<AAllFightBossController>())
            {
                other.gameObject.GetComponent<AAllFightBossController>().MinusHealth();
                other.gameObject.GetComponent<AAllFightBossController>().Splash(splashPos);
            }
        }

    }
}
