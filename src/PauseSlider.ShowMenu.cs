/*
 * Slides the pause menu in or out. Raising PauseButtonPressed lets PauseManager stop or restart
 * game time and sound; the slide is built after that (so DOTween.PauseAll does not catch it) and
 * runs on unscaled time, ending in OnSlideFinished.
 */
using DG.Tweening;
using UnityEngine;

public partial class PauseSlider
{
	public void ShowMenu()
	{
		if (seq != null && isMoving)
			seq.Kill();
		sliderShown = !sliderShown;
		isMoving = true;
		// The fade blocks touches while the menu is open; OnSlideFinished turns its collider off after closing.
		if (sliderShown)
			FadeColl.enabled = true;
		Fade.enabled = sliderShown;

		if (PauseButtonPressed != null) PauseButtonPressed();

		seq = DOTween.Sequence().SetUpdate(true);
		if (Slider != null)
			seq.Join(Slider.DOLocalMove(sliderShown ? (Vector3)sliderOffset : Vector3.zero, sliderDeuration).SetEase(Ease.InOutCubic));
		seq.AppendCallback(OnSlideFinished);
	}
}
