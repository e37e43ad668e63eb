using UnityEngine;

public class AllHeroStuffChoise : MonoBehaviour
{

    public delegate void CallBack();

    public static event CallBack TappedOn;

    // Use this for initialization
    void Start()
    {

    }

    void OnMouseDown()
    {
        if (TappedOn != null)
        {
            TappedOn();
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
}
