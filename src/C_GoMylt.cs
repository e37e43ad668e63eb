/*
 * Provides a public Action method that does nothing when called.
 */
using UnityEngine;

public class C_GoMylt :MonoBehaviour {
    public void Action()
    {
    }
}
