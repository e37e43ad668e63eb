/*
 * On a button click, runs the scene loader's transition simulation, with a callback that logs a
 * message.
 */
using UnityEngine;
using DG.Tweening;
using OBTAVEL_Prototype;

public class TestTransitionSimulation : ButtonClickHandler
{
    protected override void OnButtonCLick()
    {
        SceneLoader.Instance.SimulateTransition(() =>
        {
            Debug.Log("Simulating transition: on screen obscured invoke");
        });
    }
}
