/*
 * The win counter: when the level is won it pops into view (the popped-balloons counter panel).
 */
using DG.Tweening;
using UnityEngine;

public partial class Counterfinal
{
    void Act()
    {
        Rct.gameObject.SetActive(true);
        Rct.localScale = Vector3.zero;
        Rct.DOScale(1, 0.5f).SetEase(Ease.OutBack);
    }
}
