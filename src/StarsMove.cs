/*
 * Flies this star to a slot's local position over 1 s with its first child shown, then hides both
 * and raises StarInPosition, which IntroController and StarsController react to.
 */
using UnityEngine;
using DG.Tweening;

public class StarsMove : MonoBehaviour
{
    public delegate void CallBack();
    public static event CallBack StarInPosition;

    Transform transf;
    GameObject shine;

    void Start()
    {
        
    }

    void Update()
    {
        
    }

    public void MoveStar(Transform destination)
    {
        transf = gameObject.GetComponent<Transform>();
        shine = gameObject.transform.GetChild(0).gameObject;
        shine.SetActive(true);

        transf.DOLocalMove(destination.localPosition, 1).OnComplete(delegate
        {
            shine.SetActive(false);
            gameObject.SetActive(false);
            if(StarInPosition!= null)
                StarInPosition.Invoke();
        });
    } 
}
