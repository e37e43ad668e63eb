/*
 * Base of the game's buttons: a click (press and release on the button) calls OnButtonCLick.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace OBTAVEL_Prototype
{
    public abstract class ButtonClickHandler : MonoBehaviour, IPointerClickHandler
    {
        public void OnPointerClick(PointerEventData eventData)
        {
            OnButtonCLick();
        }

        protected abstract void OnButtonCLick();
    }
}
