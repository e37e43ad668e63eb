/*
 * Kept across scenes; raises OnKeyPressed when the back key (Escape) goes down.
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
        if (Input.GetKeyDown(KeyCode.Escape) && OnKeyPressed != null) OnKeyPressed(KeyCode.Escape);
    }
}
