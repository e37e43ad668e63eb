/*
 * Toggles a slide-out panel. Each ShowMenu call flips sliderShown, rotates Rotator to 360 or back
 * to 0, and moves Slider to its width or to 0. OnEsc closes the panel only when it is shown. Start
 * puts the panel at x equal to its width and counts it as shown.
 */
using UnityEngine;
using OBTAVEL_Prototype;
using OBTAVEL_Prototype.UI;
using DG.Tweening;

public class GoToGameScript : MonoBehaviour
{
    public Vector2 sliderOffset = new Vector2(-8.5f, 0);
    public float sliderDeuration = 0.5f;

    public RectTransform Slider;
    public RectTransform Rotator;

    private bool isMoving;
    private Sequence seq;
    private bool sliderShown = true;
    private void Start()
    {
        isMoving = false;
        sliderShown = true;

        if (Rotator != null) Rotator.localRotation = Quaternion.identity;
        if (Slider != null) Slider.localPosition = Vector3.right * Slider.sizeDelta.x;
    }

    public void ShowMenu()
    {
        if (seq != null && isMoving)
        {
            // if moving the button - stop the previous tween and start current tween
            seq.Kill(false);
        }

        sliderShown = !sliderShown;
        isMoving = true;
        seq = DOTween.Sequence();

        if (Rotator != null)
        {
            // rotate clockwise or counter clockwise depending on the button state
            seq.Join(Rotator.DOLocalRotate(sliderShown ? new Vector3(0, 0, 360) :
                                          Vector3.zero, sliderDeuration, RotateMode.FastBeyond360));
        }
        
        if(Slider != null)
        {
            // The slide is not part of seq, so killing seq leaves a running slide to finish;
            // isMoving clears when the rotation ends.
            Slider.DOLocalMoveX(sliderShown ? Slider.rect.width : 0, sliderDeuration, true).SetEase(Ease.OutSine);
        }

        seq.AppendCallback(() => { isMoving = false; });
    }

    /// <summary>
    /// Returns true only when it closed a shown slider, telling the caller the key was handled.
    /// </summary>
    public bool OnEsc()
    {
        if (sliderShown)
        {
            ShowMenu();
            return true;
        }
        
        return false;
    }
}
