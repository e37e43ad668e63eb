// Stands in for the device vibration helper (global static class Vibration): prints the pulse instead of vibrating.
using UnityEngine;

public static class Vibration
{
    public static void Vibrate(long milliseconds) => Engine.Print("vibrate: " + milliseconds);
}
