/*
 * Drives the character being dressed. On Start it runs toward posDestination with a DOTween move
 * and raises PeppaInPos on arrival. It then counts the items that drag-drop or tap reports as
 * dressed, raising DressBody or DressMask for each one. When the count reaches the limit for the
 * current hero, it raises AllDressUp and triggers the jump. The count only grows and is compared
 * with equality, so AllDressUp fires at most once per instance; SlideEnd is public and only raises
 * SlideFinished, so its caller decides when the slide is over.
 */
using DG.Tweening;
using UnityEngine;

public class C_RacconDressControl : MonoBehaviour
{
    public delegate void Callback();
    public static event Callback AllDressUp;
    public static event Callback SlideFinished;
    public static event Callback DressBody;
    public static event Callback DressMask;
    public static event Callback PeppaInPos;

    public Transform posDestination;

    private Animator racAnim;

    public SpriteRenderer[] legs;
    public GameObject[] legs2;

    private int currentDogItemsCount = 0;
    private int currentRacconItemsCount = 0;

    /// <summary>
    /// Item limits: one item finishes dressing for SuperHippa, two items for any other hero.
    /// </summary>
    private int maxInemsCountSuper = 1;
    private int maxInemsCountLast = 2;

    // Use this for initialization
    private void Start()
    {
        racAnim = GetComponent<Animator>();

        // Move starts the run, and HideLegs hides the legs sprites until SlideDown shows them
        // again for two of the heroes.
        Move();
        HideLegs();
    }

    // Update is called once per frame
    private void Update()
    {
    }

    private void OnEnable()
    {
        DropPesonResiver.RacconOneItemDressed += IncrementDressedRacconItems;
        TapablePers.RacconOneItemDressed += IncrementDressedRacconItems;
    }

    private void OnDisable()
    {
        DropPesonResiver.RacconOneItemDressed -= IncrementDressedRacconItems;
        TapablePers.RacconOneItemDressed -= IncrementDressedRacconItems;
    }

    /// <summary>
    /// Receives the item name from either input path; a body item also deactivates the legs2
    /// objects, and nothing in this class reactivates them.
    /// </summary>
    private void IncrementDressedRacconItems(string item)
    {
        // Если надета маска. Если не маска - одели костюм.
        if (!item.StartsWith("Mask"))
        {
            if (DressBody != null)
            {
                DressBody();
            }

            HideLegs2();
        }
        else
        {
            if (DressMask != null)
            {
                DressMask();
            }
        }

        // Все одели.
        currentRacconItemsCount++;

        // Example: as SuperHippa, the first dressed item brings the count to 1 and ends dressing.
        // Any other hero needs a second item, and a third would pass 2 without triggering again.
        if (C_Game_Controller.Instance.currentHero == Heroes.SuperHippa)
        {
            if (currentRacconItemsCount == maxInemsCountSuper)
            {
                if (AllDressUp != null)
                {
                    AllDressUp();
                }

                SlideDown();
            }
        }
        else
        {
            if (currentRacconItemsCount == maxInemsCountLast)
            {
                if (AllDressUp != null)
                {
                    AllDressUp();
                }

                SlideDown();
            }
        }
    }

    private void SlideDown()
    {
        // Only SuperHippa and HippaBetman get their legs sprites re-enabled before the jump; other
        // heroes keep them hidden.
        if (C_Game_Controller.Instance.currentHero == Heroes.SuperHippa || C_Game_Controller.Instance.currentHero == Heroes.HippaBetman)
        {
            ShowLegs();
        }

        // The Jump trigger starts the animation; SlideFinished is raised separately, through
        // SlideEnd.
        racAnim.SetTrigger("Jump");
    }

    public void SlideEnd()
    {
        if (SlideFinished != null)
        {
            SlideFinished();
        }
    }

    private void HideLegs()
    {
        foreach (var item in legs)
        {
            item.enabled = false;
        }
    }

    private void HideLegs2()
    {
        foreach (var item in legs2)
        {
            item.SetActive(false);
        }
    }

    private void ShowLegs()
    {
        foreach (var item in legs)
        {
            item.enabled = true;
        }
    }

    private void Move()
    {
        racAnim.SetTrigger("Run");
        // Moves to posDestination over 1.5 seconds at constant speed, then raises PeppaInPos and
        // switches the animator to Idle.
        transform.DOMove(posDestination.transform.position, 1.5f)
             .SetEase(Ease.Linear)
             .OnComplete(() =>
             {
                 if (PeppaInPos != null)
                 {
                     PeppaInPos();
                 }

                 racAnim.SetTrigger("Idle");
             });
    }
}
