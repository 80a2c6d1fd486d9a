using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Persistent helper object: runs the m_onUpdate handlers every frame, runs delayed callbacks and
/// hosts coroutines for plain classes.
/// </summary>
public class SupportBehavior : MonoSingleton<SupportBehavior>
{
    class DelayCb
    {
        public float sec;
        public Action cb;
        public bool isScaleTime;
    }

    public List<Action> m_onUpdate = new List<Action>();
    List<DelayCb> m_delayCbs = new List<DelayCb>();

    /// <summary>
    /// Runs cb once after sec seconds of game time (Time.deltaTime), or of real time when
    /// isScaleTime is false. A sec of 0 runs it on the next frame.
    /// </summary>
    public void AddCbAfter(float sec, Action cb, bool isScaleTime = true)
    {
        m_delayCbs.Add(new DelayCb { sec = sec, cb = cb, isScaleTime = isScaleTime });
    }

    /// <summary>
    /// Cancels every pending delayed callback equal to cb.
    /// </summary>
    public void RemoveCb(Action cb)
    {
        m_delayCbs.RemoveAll(d => d.cb == cb);
    }

    void Update()
    {
        // Handlers add and remove handlers while this runs, so it walks a copy and skips those
        // removed meanwhile.
        Action[] updates = m_onUpdate.ToArray();
        for (int i = 0; i < updates.Length; i++)
        {
            if (m_onUpdate.Contains(updates[i]))
            {
                updates[i]();
            }
        }

        DelayCb[] delays = m_delayCbs.ToArray();
        for (int i = 0; i < delays.Length; i++)
        {
            DelayCb d = delays[i];
            if (!m_delayCbs.Contains(d))
            {
                continue;
            }
            d.sec -= d.isScaleTime ? Time.deltaTime : Time.unscaledDeltaTime;
            if (d.sec <= 0)
            {
                m_delayCbs.Remove(d);
                d.cb();
            }
        }
    }
}
