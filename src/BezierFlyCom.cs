/*
 * Flies its object toward a target along a Bezier built from the start, the target and a randomly
 * placed control point, in either local or world space. LocalFlyTo or WorldFlyTo builds the path
 * and records the start time, delay, stop distance and callback. Update then eases the object each
 * frame toward the path point for the elapsed game time. Within the stop distance it snaps to the
 * target, runs the callback and destroys either its GameObject or only itself, as autoDestroy
 * says. Reset clears the flight state so the component can be reused.
 */
using UnityEngine;

public class BezierFlyCom : MonoBehaviour
{

    public Vector3 targetPos;
    Bezier bezier;
    float startTime;
    float stopDistance;
    float delaySec;
    System.Action<Transform> arriveCallback;

    bool isLocalposition = true;
    public bool autoDestroy = true;

    void Update()
    {
        // Nothing moves until the delay has passed in game time from TimeScaleStatic, and only
        // once a flight has been set up.
        if (TimeScaleStatic.inst.GetGameTime() - startTime > delaySec && bezier != null)
        {
            if (isLocalposition)
            {
                // Each frame covers 30% of the gap to the path point, so the object trails the
                // curve slightly. The sample time is measured from the end of the delay.
                transform.localPosition = Vector3.Lerp(transform.localPosition, bezier.GetPointAt(TimeScaleStatic.inst.GetGameTime() - startTime - delaySec), 0.3f);
                // The strict less-than against targetPos means the flight ends only for a positive
                // stopDis.
                if (Vector3.Distance(transform.localPosition, targetPos) < stopDistance)
                {
                    transform.localPosition = targetPos;
                    // The callback runs before destruction, with the transform already snapped
                    // onto the target.
                    if (arriveCallback != null) { arriveCallback(transform); }
                    // With autoDestroy the whole GameObject goes; otherwise only this component is
                    // removed and the object stays at the target.
                    if (autoDestroy)
                    {
                        GameObject.DestroyImmediate(this.gameObject);
                    }
                    else
                    {
                        GameObject.DestroyImmediate(this);
                    }                    
                }
            }
            else
            {
                // Same steps as the local branch, in world coordinates.
                transform.position = Vector3.Lerp(transform.position, bezier.GetPointAt(TimeScaleStatic.inst.GetGameTime() - startTime - delaySec), 0.3f);
                if (Vector3.Distance(transform.position, targetPos) < stopDistance)
                {
                    transform.position = targetPos;
                    if (arriveCallback != null) { arriveCallback(transform); }
                    if (autoDestroy)
                    {
                        GameObject.DestroyImmediate(this.gameObject);
                    }
                    else
                    {
                        GameObject.DestroyImmediate(this);
                    }
                }
            }
        }
    }

    /// <summary>
    /// 以自身为基准行走
    /// </summary>
    public void LocalFlyTo(float delay, Vector3 pos, float sec, float stopDis, bool is2D, System.Action<Transform> onArrive)
    {
        if (!is2D)
        {
            float dis = Vector3.Distance(pos, transform.localPosition);
            // The control point is the midpoint shifted in a random direction by one third of the
            // distance; e.g. from (0,0,0) to (6,0,0) it lies 2 units from (3,0,0).
            Vector3 ctrlPos = (transform.localPosition + pos) / 2 + Random.onUnitSphere * (dis / 3);
            bezier = new Bezier(transform.localPosition, pos, ctrlPos, sec);
        }
        else
        {
            // The 2D branch measures distance in x and y only, drops the midpoint's z when storing
            // into the Vector2, and offsets by up to dis/3 within a circle.
            float dis = Vector2.Distance(pos, transform.localPosition);
            Vector2 ctrlPos = (transform.localPosition + pos) / 2 + ((Vector3)Random.insideUnitCircle * (dis / 3));
            bezier = new Bezier(transform.localPosition, pos, ctrlPos, sec);
        }
        this.delaySec = delay;
        this.targetPos = pos;
        // The start time is taken here, so the delay counts from this call.
        startTime = TimeScaleStatic.inst.GetGameTime();
        isLocalposition = true;
        this.stopDistance = stopDis;
        this.arriveCallback = onArrive;
    }

    /// <summary>
    /// 以世界坐标为基准行走
    /// </summary>
    public void WorldFlyTo(float delay, Vector3 pos, float sec, float stopDis, bool is2D, System.Action<Transform> onArrive)
    {
        if (!is2D)
        {
            float dis = Vector3.Distance(pos, transform.position);
            Vector3 ctrlPos = (transform.position + pos) / 2 + Random.onUnitSphere * (dis / 3);
            bezier = new Bezier(transform.position, pos, ctrlPos, sec);
        }
        else
        {
            float dis = Vector2.Distance(pos, transform.position);
            Vector2 ctrlPos = (transform.position + pos) / 2 + ((Vector3)Random.insideUnitCircle * (dis / 3));
            bezier = new Bezier(transform.position, pos, ctrlPos, sec);
        }
        this.delaySec = delay;
        this.targetPos = pos;
        startTime = TimeScaleStatic.inst.GetGameTime();
        isLocalposition = false;
        this.stopDistance = stopDis;
        this.arriveCallback = onArrive;
    }
    /// <summary>
    /// Restores every field to its default, including autoDestroy back to true. With no path left,
    /// Update does nothing until the next FlyTo call.
    /// </summary>
    public void Reset()
    {
        this.targetPos = Vector3.zero;
        this.bezier = null;
        this.startTime = 0f;
        this.isLocalposition = true;
        this.stopDistance = 0f;
        this.delaySec = 0;
        this.arriveCallback = null;
        this.autoDestroy = true;
    }
    void OnDestroy()
    {
        bezier = null;
    }
}
