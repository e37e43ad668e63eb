/*
 * Tracks whether the pause slider is shown or moving and exposes static events for the pause
 * button and for a finished slide.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public partial class PauseSlider : MonoBehaviour {
	public Vector2 sliderOffset = new Vector2(-8.5f, 0f);
	public float sliderDeuration = 0.5f;

	public delegate void CallBack();

	public static event CallBack PauseButtonPressed;
	public static event CallBack PauseSliderFinished;

	bool sliderShown;
	bool isMoving;

	public Image Fade;


	public Collider FadeColl;
	public RectTransform Slider;
	Sequence seq;

	// Use this for initialization
	void Start () {
		isMoving = sliderShown = false;
		if (Slider != null) Slider.localPosition = Vector3.zero;
	}

	/// <summary>
	/// Runs when a slide ends: it clears the moving flag, turns off the fade's collider once the
	/// slider is hidden, then notifies listeners.
	/// </summary>
	void OnSlideFinished()
    {
		isMoving = false;

		if (!sliderShown)
			FadeColl.enabled = false;

		if (PauseSliderFinished!= null) PauseSliderFinished();
    }

	protected virtual void OnEnable() {
		KeyListener.OnKeyPressed += EscPressed;
	}
	protected virtual void OnDisable() {
		KeyListener.OnKeyPressed -= EscPressed;
	}

	void EscPressed(KeyCode k)
    {
		C_Game_Controller.Instance.SavePlayerPrefs();
		ShowMenu();
    }

	public bool OnEsc()
    {
		// Returns true only when the slider was shown and ShowMenu ran, so callers can treat the
		// key as handled.
		if (sliderShown)
        {
			ShowMenu();
			return true;
        }
		return false;
    }
}
