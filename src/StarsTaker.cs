/*
 * Holds one slot's flag for whether a star is placed there; StarsController reads and writes it.
 */
using UnityEngine;

public class StarsTaker : MonoBehaviour
{
    public bool ExistStar;

    void Start()
    {
        
    }

    void Update()
    {
        
    }

    public bool IsExistStar()
    {
        return ExistStar;
    }

    public void SetExistStarStatus(bool isExistStar)
    {
        ExistStar = isExistStar;
    }
}
