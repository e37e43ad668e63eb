using DG.Tweening;
using UnityEngine;

/// <summary>
/// A meteor of the meteor playground. It falls to the ground and crashes there leaving a crater, or
/// crashes earlier, without one, when it hits the hero or is shot. Crash is raised before it goes.
/// </summary>
public class Metor : MonoBehaviour
{
    public delegate void CrashHandler(Transform meteor, float scale, bool crater);
    public static event CrashHandler Crash;

    public float fallSpeed = 6f;

    private float spawnY, groundY, scale = 1f;

    public void Init(float spawnY, float groundY, float scale)
    {
        this.spawnY = spawnY;
        this.groundY = groundY;
        this.scale = scale;
        transform.localScale = Vector3.one * scale;
    }

    public void Fall()
    {
        transform.DOMoveY(groundY, Mathf.Abs(spawnY - groundY) / fallSpeed)
                 .SetEase(Ease.InQuad)
                 .OnComplete(() => CrashMeteor(true));
    }

    public void CrashMeteor(bool crater)
    {
        transform.DOKill();
        AudioController.PlaySound(scale < 1f ? "mt_boom_small" : "mt_boom_big");

        if (Crash != null)
        {
            Crash(transform, scale, crater);
        }

        gameObject.SetActive(false);
        Destroy(gameObject);
    }
}
