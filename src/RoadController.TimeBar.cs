/*
 * The road level's time bar: the Timer image empties over levelTime while the hero's icon travels
 * to the boss's icon. When it runs out, TimeEnd slows the vehicle and TimeFinished ends the level.
 */
using DG.Tweening;

public partial class RoadController
{
    public float levelTime = 45f;

    private void PlayMinusTime()
    {
        Timer.fillAmount = 1;
        HeroImage.transform.DOMoveX(BossImage.transform.position.x, levelTime).SetEase(Ease.Linear);
        Timer.DOFillAmount(0, levelTime).SetEase(Ease.Linear).OnComplete(() =>
        {
            if (!fuelIsEmpty && TimeEnd != null)
                TimeEnd();
            TimeFinished();
        });
    }
}
