/*
 * Wraps one rewarded-video ad unit. Handler callbacks are filtered by unitId: a reward result goes
 * once to the caller's callback, and a close, a failed load or a failed show each start a new
 * preload.
 */
using UnityEngine;

public class RewardVideoADUnit:ADUnit
{
    /// <summary>
    /// Cleared after the first reward notification, so a callback passed to Show runs at most once.
    /// </summary>
    public System.Action<bool> onReceiveRewardCb;
    public RewardVideoADUnit(BaseADHandler hdr,string id):base(hdr,id)
    {
        this.state = eADUnitState.WaitToLoad;
        this.handler.AddRewardReceivedCb(this.OnRewardReceive);
        this.handler.AddRewardVideoCloseCb(this.OnADClose);
    }

    protected override void OnShow(string id,bool flag)
    {
        if (id.Equals(this.unitId))
        {
            // A failed show (flag false) reloads the ad instead of running the base handling.
            if (!flag)
                this.Preload();
            else
                base.OnShow(id, flag);
        }
        
    }
    

    protected override void OnLoaded(string id, bool flag)
    {
        if(id.Equals(this.unitId))
        {
            if (!flag)
                this.Preload();
            else
                base.OnLoaded(id, flag);
        }
       
    }

    private void OnRewardReceive(string id, bool flag)
    {
        if (id.Equals(this.unitId))
        {
            if(this.onReceiveRewardCb!=null)
            {
                this.onReceiveRewardCb(flag);
                this.onReceiveRewardCb = null;
            }
        }
    }

    private void OnADClose(string id)
    {
        if (id.Equals(this.unitId))
        {
            this.Preload();
        }
    }
    public void Show(System.Action<bool> cb)
    {
        // When the unit is not Ready, nothing is shown and the callback is not stored.
        if(this.state==eADUnitState.Ready)
        {
            this.onReceiveRewardCb = cb;
            this.handler.ShowRewardVideoAD(this.unitId);
        }
        
    }

    public override void Dispose()
    {
        base.Dispose();
        this.handler.RemoveRewardReceivedCb(this.OnRewardReceive);
        this.handler.RemoveCloseCb(this.OnADClose);
    }

    public override void Preload()
    {
        // Base Preload runs first, then the handler loads this unit's video.
        base.Preload();
        this.handler.PreLoadRewardVideoAD(unitId);
    }
}
