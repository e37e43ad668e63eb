/*
 * Kept across scenes; when the back key (Escape) goes down it is offered first to the open panels
 * (the pause menu, then the settings drawer and the games panel of the scene) through their OnEsc,
 * and OnKeyPressed is raised only when none took it.
 */
using System;
using UnityEngine;

public class KeyListener : MonoBehaviour
{
    public static event Action<KeyCode> OnKeyPressed;

    static KeyListener instance;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(this);
        }
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape) && !PanelTookEsc() && OnKeyPressed != null) OnKeyPressed(KeyCode.Escape);
    }

    static bool PanelTookEsc()
    {
        var pause = FindObjectOfType<PauseSlider>();
        var settings = FindObjectOfType<SettingsSlider>();
        var games = FindObjectOfType<GoToGameScript>();
        return (pause != null && pause.OnEsc()) || (settings != null && settings.OnEsc()) || (games != null && games.OnEsc());
    }
}
