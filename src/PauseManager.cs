/*
 * Toggles pause whenever PauseSlider raises its button event. Each call flips the flag, freezes or
 * restores game time and pauses or resumes audio to match.
 */
using UnityEngine;

public class PauseManager : MonoBehaviour {
    public static PauseManager Instance;
    bool isGamePaused;
    bool isPauseInProgress;

    protected virtual void OnEnable() {
        PauseSlider.PauseButtonPressed+=Pause;
    }
    protected virtual void OnDisable() {
        PauseSlider.PauseButtonPressed -= Pause;
    }

    public bool IsPauseOn()
    {
        return isGamePaused;
    }

    public void Pause() {
        isGamePaused = !isGamePaused;
        Time.timeScale = isGamePaused ? 0 : 1;

        AudioController.Pause(isGamePaused);       
        
    }
}
