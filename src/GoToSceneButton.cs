/*
 * The home button of the levels: first tells the level it is left (GoToIntroPressed, whose
 * listeners clear their pending tweens), then stops the level's sounds and goes to the Intro.
 */
using System;
using OBTAVEL_Prototype;

public class GoToSceneButton : ButtonClickHandler
{
    public static event Action GoToIntroPressed;

    protected override void OnButtonCLick()
    {
        if (GoToIntroPressed != null) GoToIntroPressed();
        AudioController.ReleaseStreams();
        SceneLoader.Instance.SwitchToScene(Scenes.Intro);
    }
}
