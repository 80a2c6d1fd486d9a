/*
 * Moves a projectile in a straight line toward a target during FixedUpdate, using the game's
 * scaled delta time. On arrival it snaps to the target, removes the object and fires an optional
 * blast callback. Nothing moves until init sets the target, direction and speed.
 */
using System;
using UnityEngine;

public class ProjectileMoveScript : MonoBehaviour
{
    public float speed;
    private bool canMove;
    private Vector3 arrivePos;
    private Vector3 direction;
    public Action<Vector3> PlayBlast;
    public int lv;

    private const float DEFAULT_SPEED = 300;

    public ProjectileMoveScript()
    {
    }

    public void init(Vector3 arrivePos)
    {
        this.arrivePos = arrivePos;
        this.canMove = true;
        this.speed = DEFAULT_SPEED;
        arrivePos.y = Screen.height / 2;
        // Direction is computed once from the current local position, so the projectile does not
        // re-aim later.
        direction = (this.arrivePos - transform.localPosition).normalized;
    }

    void Update()
    {

    }

    void FixedUpdate()
    {
        if (canMove && speed != 0)
        {
            float moveTime = TimeScaleStatic.inst.GetGameTimeDeltaTime();
            transform.localPosition += direction * speed * moveTime;

            // Steps of at most 9 units (300 a second, the step capped at 0.03 s) cannot jump the
            // 10-unit radius, so arrival is always caught and snapped exactly.
            if (Vector3.Distance(transform.localPosition, arrivePos) < 10)
            {
                transform.localPosition = arrivePos;
                canMove = false;
                CreateBlast();
            }
        }
    }

    private void CreateBlast()
    {
        // Only level 18 keeps the object, passing 1 to AutoDestroy; every other level destroys it
        // at once.
        if (lv != 18)
            AutoDestroyCom.DestroyImmediate(gameObject);
        else
            AutoDestroyCom.AutoDestroy(gameObject, 1);
        // Zeroing speed stops further movement while the object still exists.
        speed = 0;

        // The callback is optional and receives the target position.
        if (PlayBlast == null)
            return;
        PlayBlast(arrivePos);
    }


}
