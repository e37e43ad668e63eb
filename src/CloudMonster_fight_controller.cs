/*
 * A cloud boss that fires once a second through InvokeRepeating, started from Start. Each tick
 * picks at random either a lightning stream or a bullet from one of two prefabs, thrown along one
 * of three force patterns. A stream flies a small cloud in from start_pos, then spawns a pooled
 * Lighting object, sets Fight_Controller.isStreamActive and raises StreamLightingGo.
 * DelayedStopStream ends the stream 3 s later, unless a C_SmallCloud.ShotInCloud event ends it
 * first through StopLighting. canCreateBullet and canCreateCloudSmall are cleared when a stream
 * starts and set again when it ends.
 */
using UnityEngine;
using DG.Tweening;

public class CloudMonster_fight_controller : ABossFight
{
    
    public static event Callback StreamLightingGo;
    public static event Callback StreamLightingStop;
    private GameObject lighting;
    private GameObject cloudSmall;
    private GameObject bullet;

    public Light GeneralLight;
    public GameObject cloud;
    public Transform startPosStream;
    public Transform stopCloudSmallPos;
    public Transform startCloudSmallPos;

    private void Start()
    {
        // Nothing fires if the hero has already won; otherwise the first GoBullet call comes after
        // 1 s and then one each second.
        if (!C_Game_Controller.Instance.hero_is_win)
        {
            InvokeRepeating("GoBullet", 1, 1);
        }
    }

    private void Update()
    {
    }

    protected override void OnDisable()
    {
        base.OnDisable();
        C_SmallCloud.ShotInCloud -= StopLighting;
    }

    protected override void OnEnable()
    {
        base.OnEnable();
        C_SmallCloud.ShotInCloud += StopLighting;
    }

    private void GoStream()
    {
        canCreateCloudSmall = false;
        canCreateBullet = false;
        cloudSmall = Instantiate(cloud);
        cloudSmall.transform.position = start_pos.position;
        // Id 1 lets StopAllInvoke kill this 5 s approach tween through DOTween.Kill(1).
        cloudSmall.transform.DOMove(startCloudSmallPos.position, 5, false).SetId(1).OnComplete
        (() =>
        {
            lighting = PoolManager.GetObject("Lighting", startPosStream.position);
            Invoke("DelayedStopStream", 3f);
            Fight_Controller.isStreamActive = true;
            if (StreamLightingGo != null)
                StreamLightingGo();
        });
    }

    private void DelayedStopStream()
    {
        Fight_Controller.isStreamActive = false;
        if (StreamLightingStop != null)
            StreamLightingStop();
        if (lighting != null)
            lighting.GetComponent<PoolObject>().ReturnToPool();
        canCreateBullet = true;
        if (cloudSmall != null)
        {
            // The cloud flies to stopCloudSmallPos over 4 s and is destroyed on arrival, and only
            // then can another stream start.
            cloudSmall.transform.DOMove(stopCloudSmallPos.position, 4, false).OnComplete(
                () =>
                {
                    Destroy(cloudSmall);
                    canCreateCloudSmall = true;
                });
        }
    }

    private void StopLighting()
    {
        // Cancelling the pending DelayedStopStream keeps it from running after this early stop;
        // both flags are set again at once here.
        CancelInvoke("DelayedStopStream");
        Fight_Controller.isStreamActive = false;
        if (StreamLightingStop != null)
            StreamLightingStop();
        if (lighting != null)
            lighting.GetComponent<PoolObject>().ReturnToPool();
        canCreateBullet = true;
        canCreateCloudSmall = true;
    }

    public override void GoBullet()
    {
        if (canCreateBullet)
        {
            // Random.Range on ints excludes the upper bound, so summon is 0 to 3 and angleFantazy
            // is 0 to 2. A summon of 2 starts a stream only when canCreateCloudSmall is set;
            // otherwise that tick fires nothing.
            int summon = Random.Range(0, 4);
            int angleFantazy = Random.Range(0, 3);
            if (summon == 2 && canCreateCloudSmall)
            {
                if(gameObject.activeInHierarchy)
                    GoStream();
            }
            else if (summon == 1 || summon == 0 || summon == 3)
            {
                int i = Random.Range(0, 2);
                if (i == 0)
                {
                    bullet = PoolManager.GetObject(PrefabBulletName2.name, start_pos.position);
                }
                else if (i == 1)
                {
                    bullet = PoolManager.GetObject(PrefabBulletName1.name, start_pos.position);
                }

                // The sound and the forces apply only if the pooled bullet has a Rigidbody2D.
                if (bullet.GetComponent<Rigidbody2D>())
                {
                    AudioController.PlaySound("throu_electric-remade");
                    // Net pushes per pattern: 0 gives (-400, 900); 1 gives 1100 up plus (-700,
                    // -560), which is (-700, 540); 2 gives 700 up plus (-700, -210), which is
                    // (-700, 490).
                    if (angleFantazy == 0)
                    {
                        print(0);
                        bullet.GetComponent<Rigidbody2D>().AddForce(Vector2.up * 900, ForceMode2D.Force);
                        bullet.GetComponent<Rigidbody2D>().AddForce(Vector2.left * 400, ForceMode2D.Force);
                    }

                    if (angleFantazy == 1)
                    {
                        print(1);
                        bullet.GetComponent<Rigidbody2D>().AddForce(Vector2.up * 1100, ForceMode2D.Force);
                        bullet.GetComponent<Rigidbody2D>().AddForce(new Vector2(-1f, -0.8f) * 700, ForceMode2D.Force);
                    }

                    if (angleFantazy == 2)
                    {
                        print(2);
                        bullet.GetComponent<Rigidbody2D>().AddForce(Vector2.up * 700, ForceMode2D.Force);
                        bullet.GetComponent<Rigidbody2D>().AddForce(new Vector2(-1f, -0.3f) * 700, ForceMode2D.Force);
                    }
                }
            }
        }
    }

    public override void StopAllInvoke()
    {
        base.StopAllInvoke();
        StopAllCoroutines();
        // Kills a cloud approach still in progress; DelayedStopStream then clears the stream and
        // sends any small cloud away.
        DOTween.Kill(1);
        DelayedStopStream();
    }

    #region animations

    private void ShowLightingGo()
    {
        // Same steps as the OnComplete callback in GoStream.
        lighting = PoolManager.GetObject("Lighting", startPosStream.position);
        Invoke("DelayedStopStream", 3f);
        Fight_Controller.isStreamActive = true;
        if (StreamLightingGo != null)
            StreamLightingGo();
    }

    private void DestroyCloudSmall()
    {
        // Same steps as the completion callback in DelayedStopStream.
        Destroy(cloudSmall);
        canCreateCloudSmall = true;
    }

    #endregion

}
