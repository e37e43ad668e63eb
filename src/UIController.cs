/*
 * The scene's in-game canvas: shows or hides the playing HUD, the win screen and the fail screen.
 */
using UnityEngine;

public class UIController : MonoBehaviour
{
    public static UIController Instance;

    public GameObject playgroundGUI;
    public GameObject winScreen;
    public GameObject fallScreen;

    void Awake()
    {
        Instance = this;
    }

    public void ShowPlaygroundGUI(bool show)
    {
        playgroundGUI.SetActive(show);
    }

    public void ShowWinScreen(bool show)
    {
        winScreen.SetActive(show);
    }

    public void ShowFallScreen(bool show)
    {
        fallScreen.SetActive(show);
    }
}
