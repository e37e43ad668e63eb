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
            GameObject hit = other;
            splashPos = hit.gameObject.GetComponent<Transform>();
            if (hit.gameObject.GetComponent<AAllFightBossController>())
            {
                hit.gameObject.GetComponent<AAllFightBossController>().MinusHealth();
                hit.gameObject.GetComponent<AAllFightBossController>().Splash(splashPos);
            }
        }

    }
}
