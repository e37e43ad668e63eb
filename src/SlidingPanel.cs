/*
 * Slides a panel by its own width and height along slide_direction while an arrow turns half a
 * circle, toggled through one DOTween sequence. When the panel holds a ScrollRect, Awake collects
 * its LangToggle items. Opening the panel then finds the item for the current language and scrolls
 * the list to it at the end of the frame. Init resets the rotation and position to closed.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class SlidingPanel : MonoBehaviour {

    protected bool sliderShown, isMoving;

    protected RectTransform Slider;
    public RectTransform Rotator;
    private ScrollRect scroller;
    [Tooltip("Set y = 1 to slide up or y = -1 to slide down")]
    public Vector2 slide_direction;
    Sequence seq;

    public LangToggle[] children;
    /// <summary>
    /// Copied from the scroller every frame in Update, and left unchanged when there is no
    /// scroller.
    /// </summary>
    public float scroll_pos;
    public float sliderDeuration = 0.5f;

    void Update() {
        if (scroller) {
            scroll_pos = scroller.verticalNormalizedPosition;
        }
    }

    void Awake() {
        Slider = GetComponent<RectTransform>();
        scroller = GetComponentInChildren<ScrollRect>();
        if (scroller != null) {
            children = scroller.content.GetComponentsInChildren<LangToggle>();
        } else {
            Debug.Log("Scroller is null, not lang panel");
        }
    }

    public virtual void Init() {
        isMoving = sliderShown = false;
        if (Rotator != null)
            Rotator.localRotation = Quaternion.identity;
        if (Slider != null)
            Slider.localPosition = Vector3.zero;
    }

    void Start() {
        Init();
    }

    public void ShowMenu() {
        if (seq != null && isMoving)
            seq.Kill();
        sliderShown = !sliderShown;
        // Scrolling is set up only on opening, and only for a panel with language items.
        if (sliderShown && scroller != null && children != null && children.Length > 0) {
            Languages.Language current_lang = Languages.GetLanguage();
            int active_item = -1;
            for (int i = 0; i < children.Length; i++) {
                if (children[i].lang == current_lang) {
                    active_item = i;
                    break;
                }
            }
            if (active_item >= 0) {
                StartCoroutine(ScrollToActive(GetScrollPos(active_item)));
            }

        }

        isMoving = true;
        seq = DOTween.Sequence();
        if (Rotator != null) {
            seq.Join(
                 Rotator.DOLocalRotate(sliderShown ? new Vector3(0, 0, 180) : Vector3.zero,
                                     sliderDeuration)
            );
        }
        // With slide_direction (0, -1) and a panel 300 high, opening moves it to (0, -300), and
        // closing returns it to the origin.
        if (Slider != null) {
            seq.Join(
                Slider.DOLocalMove(new Vector2(sliderShown ? Slider.rect.width * slide_direction.x : 0,
                                               sliderShown ? Slider.rect.height * slide_direction.y : 0),
                                  sliderDeuration)
                .SetEase(Ease.InOutCubic)
            );
        }

        seq.AppendCallback(() => {
            isMoving = false;
        });
    }

    /// <summary>
    /// Maps an item index to a normalized scroll position where 1 is the top. The first item gives
    /// 1 and the last gives 0; otherwise index 2 of 5 gives 1 - 2/4 = 0.5.
    /// </summary>
    float GetScrollPos(int active_item) {
        if (active_item == 0) {
            return 1;
        }

        if (active_item == children.Length - 1) {
            return 0;
        }


        return 1 - (float)active_item / (float)(children.Length - 1);

    }

    IEnumerator ScrollToActive(float pos) {
        yield return new WaitForEndOfFrame();
        scroller.verticalNormalizedPosition = pos;
    }

}
