/*
 * Holds a box's BoxesId, which the spawner sets and BoxController reads to decide how the box
 * reacts.
 */
using UnityEngine;

public class BoxId : MonoBehaviour
{
    public BoxesId ID;
    public void SetId(BoxesId id)
    {
        ID = id;
    }

    public BoxesId GetId()
    {
        return ID;
    }
}
