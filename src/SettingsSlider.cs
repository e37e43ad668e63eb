/*
 * Toggles a drawer open or closed. It moves the drawer's local Y up by its own height and turns an
 * arrow half a circle, both in one DOTween sequence. OnEsc closes the drawer only when it is open.
 */
using DG.Tweening;
using UnityEngine;

public class SettingsSlider : MonoBehaviour {

    bool sliderShown, isMoving;

    public RectTransform Slider, Rotator;
    Sequence seq;

    public Vector2 sliderOffset = new Vector2(-8.5f, 0);
    public float sliderDeuration = 0.5f;
    // Start is called before the first frame update
    void Start() {
        isMoving = sliderShown = false;
        if (Rotator != null)
            Rotator.localRotation = Quaternion.identity;
        if (Slider != null)
            Slider.localPosition = Vector3.zero;
    }

    public void ShowMenu() {
        // Killing a running sequence lets a quick second toggle start from wherever the tweens
        // stopped, so the new tweens don't compete with the old ones.
        if (seq != null && isMoving)
            seq.Kill();
        sliderShown = !sliderShown;
        isMoving = true;
        seq = DOTween.Sequence();
        if (Rotator != null) {
            seq.Join(
                 Rotator.DOLocalRotate(sliderShown ? new Vector3(0, 0, 180) : Vector3.zero,
                                     sliderDeuration)
            );
        }
        if (Slider != null) {
            seq.Join(
                Slider.DOLocalMoveY(sliderShown ? Slider.rect.height : 0,
                                  sliderDeuration)
                .SetEase(Ease.InOutCubic)
            );
        }

        // Appended after the joined tweens, so isMoving clears only once both have finished.
        seq.AppendCallback(() => {
            isMoving = false;
        });
    }

    public bool OnEsc() {
        if (sliderShown) {
            ShowMenu();
            return true;
        }
        return false;
    }
}
