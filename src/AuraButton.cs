/*
 * Turns two public calls into static events, so any listener can react to the press and release
 * without holding a reference to this button.
 */
using UnityEngine;

public class AuraButton : MonoBehaviour
{
    public delegate void CallBack();

    public static event CallBack OnButtonAuraDown;
    public static event CallBack OnButtonAuraUp;

    public void AuraOnO()
    {
        if (OnButtonAuraDown != null)
            OnButtonAuraDown();
    }

    public void AuraOffO()
    {
        if (OnButtonAuraUp != null)
            OnButtonAuraUp();
    }
}
