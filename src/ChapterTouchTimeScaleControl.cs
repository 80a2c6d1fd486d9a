/*
 * Registers OnUpdate on SupportBehavior's shared update list when constructed, and OnUpdate only
 * checks the static canChangeTimeScale flag. SetEnable(false) and Dispose both put the game time
 * scale back to 1. Dispose also unregisters the callback.
 */
using PririTo;
using System.Collections.Generic;
using UnityEngine;

public class ChapterTouchTimeScaleControl
{
    private float startTouchTime;
    private bool isEnable = true;
    public static bool canChangeTimeScale;
    public ChapterTouchTimeScaleControl()
    {
        SupportBehavior.inst.m_onUpdate.Add(OnUpdate);
    }

    public void SetEnable(bool flag)
    {
        isEnable = flag;
        if (!isEnable)
        {
            TimeScaleStatic.inst.SetGameTimeScale(1);
        }
    }

    private void OnUpdate()
    {
        if (!canChangeTimeScale)
        {
            return;
        }
    }

    public void Dispose()
    {
        TimeScaleStatic.inst.SetGameTimeScale(1);
        // Without SupportBehavior.inst the callback is not removed, but the time scale reset above
        // has already run.
        if (SupportBehavior.inst != null)
        {
            SupportBehavior.inst.m_onUpdate.Remove(OnUpdate);
        }
    }
}
