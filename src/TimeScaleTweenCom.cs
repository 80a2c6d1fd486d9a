/*
 * Steps Time.timeScale toward a target value by a fixed amount each frame, through one shared
 * instance on a GameObject it creates. ChangeTimeScale sets or replaces the target, step and
 * callback. When the scale comes within one step, it is snapped to the target and also passed to
 * TimeScaleStatic as the enemy time scale. The callback then runs and the instance is disposed.
 */
using UnityEngine;

public class TimeScaleTweenCom : MonoBehaviour
{
    public float targetSpd;
    public float scaleSpd;
    public System.Action callback;
    public static TimeScaleTweenCom inst = null;
    static float startTime = 0;
    // Use this for initialization
    void Start()
    {
        scaleSpd = Mathf.Sign(targetSpd - Time.timeScale) * Mathf.Abs(scaleSpd);
    }

    // Update is called once per frame
    void Update()
    {
        // The step is per frame, not per second: from 1 to 0.2 with speed 0.1 the scale goes 0.9,
        // 0.8 and so on to 0.3, then snaps to 0.2.
        if (Mathf.Abs(targetSpd - Time.timeScale) <= Mathf.Abs(scaleSpd))
        {
            Time.timeScale = targetSpd;
            TimeScaleStatic.inst.SetEnemyTimeScale(targetSpd);
            if (callback!=null){ callback(); }            
            Dispose();
        }
        else
        {
            scaleSpd = Mathf.Sign(targetSpd - Time.timeScale) * Mathf.Abs(scaleSpd);
            Time.timeScale += scaleSpd;
        }
    }
    static public void ChangeTimeScale(float tgtScale, float speed, System.Action cb)
    {
        // A call during a running change reuses the instance and drops the earlier callback.
        if (inst == null)
        {
            GameObject com = new GameObject("TimeScaleCom");
            inst = com.AddComponent<TimeScaleTweenCom>();
        }
        startTime = Time.time;
        inst.targetSpd = tgtScale;
        inst.scaleSpd = speed;
        inst.callback = cb;
        // The sign points the step toward the target from the current scale.
        inst.scaleSpd = Mathf.Sign(tgtScale - Time.timeScale) * Mathf.Abs(speed);
    }
    static public void Dispose()
    {
        if (inst != null)
        {
            // inst is cleared now while the GameObject is destroyed at frame end, so IsTimeScaling
            // reports false at once.
            GameObject.Destroy(inst.gameObject);
            inst.callback = null;
            inst = null;
        }
    }

    static public bool IsTimeScaling()
    {
        return inst !=null;
    }
}
