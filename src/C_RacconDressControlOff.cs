/*
 * Controls a character with an Animator. Move turns it, plays Walk, tweens it linearly to
 * posDestination over 3 seconds and then triggers Idle. Helpers hide or show leg parts, either by
 * disabling SpriteRenderers or by deactivating GameObjects. The Animator is cached in Start, so
 * Move must not run before Start.
 */
using UnityEngine;
using DG.Tweening;
using GD;
using OBTAVEL;
using OBTAVEL.HundredDays;


public class C_RacconDressControlOff : MonoBehaviour {
    public delegate void Callback();
    public static event Callback AllDressUp, SlideFinished;
    public Transform posDestination;
    public SpriteRenderer[] legs;
    public GameObject[] legs2;
    Animator racAnim;
    int currentDogItemsCount, currentRacconItemsCount;
    int maxInemsCountSuper = 1, maxInemsCountLast = 2;

    // Use this for initialization
    void Start () {
        racAnim = GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update () {
        
    }

    private void OnEnable()
    {
    }

    private void OnDisable()
    {
    }

    /// <summary>
    /// Turns off only the renderers; the leg objects stay active.
    /// </summary>
    void HideLegs()
    {
        foreach (var item in legs)
        {
            item.enabled = false;
        }
    }

    /// <summary>
    /// Deactivates the whole leg objects, unlike HideLegs.
    /// </summary>
    void HideLegs2()
    {
        foreach (var item in legs2)
        {
            item.SetActive(false);
        }
    }


    void ShowLegs()
    {
        foreach (var item in legs)
        {
            item.enabled = true;
        }
    }

    public void Move()
    {
        transform.rotation = new Quaternion(0, -180, 0, 0);
        racAnim.SetTrigger("Walk");
        // The Idle trigger fires only when the tween completes. It does not fire if the tween is
        // killed first.
        transform.DOMove(posDestination.transform.position, 3f).SetEase(Ease.Linear).OnComplete(() => { racAnim.SetTrigger("Idle"); });        
    }

    void fk()
    {
        racAnim.SetTrigger("Idle");
    }
}
