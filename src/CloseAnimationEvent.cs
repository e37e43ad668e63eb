/*
 * Every method, including the idle and moving animation-event hooks, returns without doing
 * anything.
 */
using UnityEngine;



public class CloseAnimationEvent : MonoBehaviour
{
    private void Start()
    {
    }

    private void Update()
    {
    }

    public void SetIdleState()
    {
    }

    public void SetMoovingState()
    {
    }
}
