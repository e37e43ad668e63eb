/*
 * Tracks the star slots on the intro screen. Each static slot carries a StarsTaker flag mirrored
 * by index from C_Game_Controller.starsStatuses, and each moving star is matched to the current
 * hero by its GameObject name. To place a star, GetNextFreeStaticStar claims the first empty slot
 * and DetermainationMovedStar then flies the matching star there. Arrivals are checked, and five
 * statuses activate the level and raise AllStarsInPosition.
 */
using System.Collections.Generic;
using UnityEngine;

public class StarsController : MonoBehaviour
{
    public List<GameObject> movedStars;
    public List<GameObject> staticStars;
    public GameObject parentToStar;

    GameObject currentStaticStar;
    GameObject currentMovedStar;

    public delegate void CallBack();
    public static event CallBack AllStarsInPosition;

    void Start()
    {
    }

    void Update()
    {
    }

    private void OnEnable()
    {
        StarsMove.StarInPosition += CheckCountFilledStars;
    }
    private void OnDisable()
    {
        StarsMove.StarInPosition -= CheckCountFilledStars;
    }

    #region StarsScreen
    public void GetNextFreeStaticStar()
    {
        currentStaticStar = null;
        for (int i = 0; i < staticStars.Count; i++)
        {
            StarsTaker staticStar = staticStars[i].gameObject.GetComponent<StarsTaker>();
            if(!staticStar.IsExistStar())
            {
                currentStaticStar = staticStars[i];

                // Appends at the end of the list, which lines up with slot i only while the filled
                // slots are the first ones. With no free slot, currentStaticStar stays null.
                C_Game_Controller.Instance.starsStatuses.Add(true);
                break;
            }
        }
    }

    public void DetermainationMovedStar()
    {
        foreach (GameObject star in movedStars)
            if (star.gameObject.name.Equals(C_Game_Controller.Instance.currentHero.ToString()))
            {
                if (currentStaticStar != null)
                {
                    currentMovedStar = star;
                    currentMovedStar.SetActive(true);
                    currentMovedStar.gameObject.transform.SetParent(parentToStar.transform);
                    currentMovedStar.gameObject.GetComponent<StarsMove>().MoveStar(currentStaticStar.transform);
                }
                else
                {
                    Debug.Log("AllStarsFilled!!!!!");
                }
             
            }
    }

    void CheckCountFilledStars()
    {
        // An exact match, so the event fires only when the count is 5 at the moment a star
        // arrives.
        if(C_Game_Controller.Instance.starsStatuses.Count== 5)
        {
            C_Game_Controller.Instance.levelActivated = true;
            if(AllStarsInPosition!=null)
                AllStarsInPosition.Invoke();
        }
    }

    public void CheckFilledStars()
    {
        // Needs no more statuses than slots. Flagged slots show their first child's sprite;
        // unflagged slots are left unchanged.
        for(int i = 0; i < C_Game_Controller.Instance.starsStatuses.Count; i++)
        {
            StarsTaker starTaker = staticStars[i].gameObject.GetComponent<StarsTaker>();
            starTaker.SetExistStarStatus(C_Game_Controller.Instance.starsStatuses[i]);
        }

        //Active static stars from Saves
        for (int i = 0; i < staticStars.Count; i++)
        {
            StarsTaker staticStar = staticStars[i].gameObject.GetComponent<StarsTaker>();
            if (staticStar.IsExistStar())
            {
                GameObject star = staticStars[i].transform.GetChild(0).gameObject;
                star.gameObject.GetComponent<SpriteRenderer>().enabled = true;
            }
        }
    }

    #endregion
}
