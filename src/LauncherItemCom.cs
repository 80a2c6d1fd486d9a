/*
 * A slot that, while it holds a launching item, fires firework projectiles and pays coins on a
 * repeating cooldown. Awake caches the MainPanel, its canvas sorting order and child objects by
 * path. It also restarts the unlock tween, reads the saved speed-up and revenue buffs and
 * subscribes to their change events. StartLauncherFirework sets the effect parent, level and panel
 * scale and starts the timer. Update then calls ChangeProgress every frame, which fills the
 * cooldown image and launches when it is full, until FinishLauncherFirework stops it.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using PririTo;
using System;

public class LauncherItemCom : IItemContainer
{
    private float startLauncherFireworkTime;
    private bool canLauncherFirework;
    public Vector3 fireworkCreatePos;
    private ProjectileMoveScript projectileMoveScript;
    private int lv;
    private Transform effectParent;
    private int playFireworkTime;
    private int mainPanelSortOrder;
    private Transform lockTransform;
    private Transform unlockTransform;
    private Vector3 createEffectPos;
    private Vector3 randomCreateEffectPos;
    private Transform coinCreatePos;
    private Transform coinArrivePos;
    private ItemType currentItem;
    private float panelScale;
    private MainPanel mp;
    private float speedUpBuff;
    private float addRevenueBuff;
    private Transform unlockImg;
    private DOTweenAnimation unlockAnimImg;
    protected override void Awake()
    {
        base.Awake();
        mp = Mgr.uiMgr.Get<MainPanel>();
        mainPanelSortOrder = mp.m_panel.GetComponent<Canvas>().sortingOrder;
        lockTransform = transform.Find("Lock");
        unlockTransform = transform.Find("Unlock");
        coinCreatePos = transform.Find("Unlock/CoinCreatePos");
        coinArrivePos = transform.Find("Unlock/CoinArrivePos");
        unlockImg = transform.Find("Unlock/UnlockImg");
        unlockAnimImg = transform.Find("Unlock/UnlockAnimImg").GetComponent<DOTweenAnimation>();
        unlockAnimImg.DORestart();
        randomCreateEffectPos = new Vector3();
        SetSpeedUpBuffResult(SaveStatic.GetHaveSpeedUpBuff());
        SetAddRevenueBuffResult(SaveStatic.GetHaveAddRevenueBuff());
        EvtDispatcher.AddListener(Events.OnShowSpeedUpBuff, OnChangeSpeedUpBuff);
        EvtDispatcher.AddListener(Events.OnShowAddRevenueBuff, OnChangeAddRevenueBuff);
    }

    private void OnChangeSpeedUpBuff(object[] args)
    {
        bool isSpeedUp = (bool)args[0];
        SetSpeedUpBuffResult(isSpeedUp);
    }

    private void OnChangeAddRevenueBuff(object[] args)
    {
        bool isAddRevenue = (bool)args[0];
        SetAddRevenueBuffResult(isAddRevenue);
    }

    void Update()
    {
        if (!canLauncherFirework)
        {
            return;
        }
        ChangeProgress();
    }

    public void SetSpeedUpBuffResult(bool b)
    {
        // Both buff fields are multipliers that are 1 when the buff is off: speedUpBuff scales
        // elapsed time and addRevenueBuff scales the coin reward.
        speedUpBuff = b ? Const.RATE_SPEEDUP : 1;
    }

    public void SetAddRevenueBuffResult(bool b)
    {
        addRevenueBuff = b ? SaveStatic.GetAddRevenueBuffRate() : 1;
    }

    private void ChangeProgress()
    {
        // Fill is elapsed game time × speedUpBuff divided by the saved cooldown for currentItem.
        // Example: with a factor of 1 and a 4-second cooldown, 2 seconds gives 0.5. currentItem is
        // refreshed only in PlayFireLauncher, so each cycle uses the item type recorded at the
        // previous launch.
        float num = (TimeScaleStatic.inst.GetGameTime() - startLauncherFireworkTime) * speedUpBuff / SaveStatic.GetPlayFireworkCd((int)currentItem);
        itemCom.GetCdImg().fillAmount = num;
        if (num >= 1)
        {
            PlayFireLauncher();
            // The timer restarts at the current time, so any time past the full point in this
            // frame is not carried into the next cycle.
            startLauncherFireworkTime = TimeScaleStatic.inst.GetGameTime();
        }
    }

    public override void SetLauncherImg(bool b)
    {
        unlockImg.gameObject.SetActive(b);
    }

    public override void StartLauncherFirework(Transform t, int lv)
    {
        canLauncherFirework = true;
        effectParent = t;
        this.lv = lv;
        // panelScale is set only here, and GetCreateProjectilePos divides by it, so this must run
        // before any launch; the canLauncherFirework check in Update ensures that.
        panelScale = mp.m_panel.Middle.localScale.x;
        itemCom.GetCdObj().SetActive(true);
        itemCom.GetCdImg().fillAmount = 0;
        randomCreateEffectPos = createEffectPos;
        startLauncherFireworkTime = TimeScaleStatic.inst.GetGameTime();
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        unlockAnimImg.DORestart();
    }

    public override void FinishLauncherFirework()
    {
        canLauncherFirework = false;
        itemCom.GetCdObj().SetActive(false);
        itemCom.GetCdImg().fillAmount = 1;
    }

    private void PlayFireLauncher()
    {
        int num = ChapterModel.GetProjectileCountWithId(lv);
        fireworkCreatePos = GetCreateProjectilePos();
        // All projectiles start from the same random x; when there is more than one, each target x
        // gets its own random offset.
        for (int i = 0; i < num; i++)
        {
            Transform entityProjectile = EffectFactory.inst.PlayProjectile(fireworkCreatePos, effectParent,lv);
            projectileMoveScript = entityProjectile.GetComponent<ProjectileMoveScript>();
            projectileMoveScript.lv = lv;
            // Screen.height / 16 and Screen.height / 4 are integers, so the int Random.Range is
            // used and its max is excluded. Example: a height of 1920 gives a rise of 480 plus
            // -120 to 479, and then the whole y is divided by panelScale.
            Vector3 arrivePos = fireworkCreatePos + Vector3.up * (Screen.height / 4 + UnityEngine.Random.Range(-Screen.height / 16, Screen.height / 4));
            arrivePos.y /= panelScale;
            if (num > 1)
            {
                arrivePos.x += UnityEngine.Random.Range(-Screen.height / 16, Screen.height / 16);
            }
            projectileMoveScript.init(arrivePos);
            projectileMoveScript.PlayBlast = OnPlayBlast;
        }

        currentItem = itemCom.ownItem.itemType;
        Transform t = EffectFactory.inst.PlayGetCoinEffect(effectParent.InverseTransformPoint(coinCreatePos.position), effectParent);
        float moveY = effectParent.InverseTransformPoint(coinArrivePos.position).y - effectParent.InverseTransformPoint(coinCreatePos.position).y;
        t.GetComponentInChildren<Text>().text = "+" + PririTo.StringUtils.GetNumStr(SaveStatic.GetOffline(lv) * addRevenueBuff);
        Tween t1 = t.DOLocalMoveY(moveY, 1);
        Mgr.audioMgr.PlayExplodeCoins();
        // The coin amount is read again when this runs one second later, so a level or revenue
        // buff change within that second alters what is added, but not the popup text already
        // shown.
        SupportBehavior.inst.AddCbAfter(1, () => {
            SaveStatic.SetCoin(SaveStatic.GetCoin() + (long)(SaveStatic.GetOffline(lv) * addRevenueBuff));
        });
        t1.onComplete += () =>
        {
            EffectFactory.inst.DisposeGetCoinEffect();
            t1.Kill();
        };
        EffectFactory.inst.PlayGetCoinBlastEffect(effectParent.InverseTransformPoint(transform.position), effectParent);
    }

    private Vector3 GetCreateProjectilePos()
    {
        // Only x is randomised, between -w/2+100 and w/2-100 with the max excluded (for example
        // -440 to 439 on a 1080-wide screen), then divided by panelScale. y and z come from the
        // position set in StartLauncherFirework or InitCreateEffectPos.
        randomCreateEffectPos.x = UnityEngine.Random.Range(-Screen.width / 2 + 100, Screen.width / 2 - 100) / panelScale;
        return randomCreateEffectPos;
    }

    public override void InitCreateEffectPos(Vector3 p)
    {
        createEffectPos = p;
        randomCreateEffectPos = p;
    }

    private void OnPlayBlast(Vector3 arrivePos)
    {
        Transform t = EffectFactory.inst.PlayBlast(arrivePos, effectParent, lv);
        Renderer[] renderers = t.GetComponentsInChildren<Renderer>();
        for (int i = 0; i < renderers.Length; ++i)
        {
            // Renderers are set 4 above the main panel canvas's sorting order, so the blast draws
            // over the panel.
            renderers[i].sortingOrder = mainPanelSortOrder + 4;
        }
        OnPlayBlastCb?.Invoke(currentItem);
    }

    public override void UnlockItem(bool b)
    {
        canPlace = b;
        lockTransform.gameObject.SetActive(!b);
        unlockTransform.gameObject.SetActive(b);
    }

    void OnDestroy()
    {
        // projectileMoveScript holds only the last projectile launched, so only that projectile's
        // PlayBlast callback is cleared here.
        if (projectileMoveScript != null)
        {
            projectileMoveScript.PlayBlast = null;
        }

        EvtDispatcher.RemoveListener(Events.OnShowSpeedUpBuff, OnChangeSpeedUpBuff);
        EvtDispatcher.RemoveListener(Events.OnShowAddRevenueBuff, OnChangeAddRevenueBuff);
    }
}
