/*
 * The sky level's time bar: the Timer image empties over levelTime while the hero's icon travels
 * to the boss's icon, then TimeFinished ends the level (it raises TimeEnd itself).
 */
using DG.Tweening;

public partial class SkyController
{
    public float levelTime = 45f;

    private void PlayMinusTime()
    {
        Timer.fillAmount = 1;
        HeroImage.transform.DOMoveX(BossImage.transform.position.x, levelTime).SetEase(Ease.Linear);
        Timer.DOFillAmount(0, levelTime).SetEase(Ease.Linear).OnComplete(TimeFinished);
    }
}
