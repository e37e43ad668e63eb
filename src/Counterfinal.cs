/*
 * Hooks Act to LevelWon only while this component is enabled.
 */
using UnityEngine;



public partial class Counterfinal : MonoBehaviour
{
    public RectTransform Rct;


    private void OnEnable()
    {
        PlaygroundController.LevelWon += Act;
    }

    private void OnDisable()
    {
        // Removing the handler here prevents duplicate subscriptions after re-enabling.
        PlaygroundController.LevelWon -= Act;
    }
}
