using UnityEngine;

/// <summary>A tappable playground item (PlaygroundController.TappedOnRightObject); only the type is used.</summary>
public class ItemScr : MonoBehaviour
{
}
