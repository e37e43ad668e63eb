/*
 * Flips the object horizontally in answer to hero and playground events. Stop (also raised at boss
 * time) makes localScale.x positive and Go makes it negative; each flips only when the sign is
 * wrong, so repeated calls change nothing.
 */
using UnityEngine;
using DG.Tweening;

public abstract class ABoss_playground_city_controller : MonoBehaviour {

	Transform transf;
	void Awake () {
		transf = GetComponent<Transform> ();
	}

	// Update is called once per frame
	void Update () {
	}

    /// <summary>
    /// Subscribing here and unsubscribing in OnDisable keeps a disabled object from reacting to the
    /// static events.
    /// </summary>
    public virtual void OnEnable()
    {
        PersonageHero.Stop += Stop;
        PersonageHero.Go += Go;
        PlaygroundController.BossTime += Stop;
    }
    public virtual void OnDisable()
    {
        PersonageHero.Stop -= Stop;
        PersonageHero.Go -= Go;
        PlaygroundController.BossTime -= Stop;
    }

	public virtual void Stop(){
		if (transf.localScale.x < 0){
			transf.localScale = new Vector3(transf.localScale.x * -1, transf.localScale.y, transf.localScale.z);
			print (transf.localScale);
		}
	}

	public virtual void Go(){

		if (transf.localScale.x > 0)
		{
			transf.localScale = new Vector3(transf.localScale.x * -1, transf.localScale.y, transf.localScale.z);
			print(transf.localScale);
		}
	}
}
