/*
 * Moves its GameObject's transform to a target over half a second, in world or local space, with
 * spherical or linear interpolation. It then snaps to the target, runs an optional callback and
 * destroys itself. SetTween takes the start from the current transform, so a new call mid-tween
 * restarts from wherever the object is. Callers add the component on demand, because it is gone
 * after each finish.
 */
using UnityEngine;
using System;

public class TweenPosition : MonoBehaviour
{

    private Vector3 initalPosition;
    private Vector3 targetPosition;

    private float startTime;
    private bool useLocal;
    /// <summary>
    /// Defaults to true; Slerp treats positions as vectors from the origin, so the path curves
    /// unless start and target point the same way.
    /// </summary>
    private bool useSlerp = true;
    private Action onFinish;

    public void SetTween(Vector3 target, bool local, bool useSlerp = true, Action onFininshEvent = null)
    {
        useLocal = local;
        this.useSlerp = useSlerp;
        if (useLocal)
        {
            initalPosition = transform.localPosition;
        }
        else
        {
            initalPosition = transform.position;
        }
        targetPosition = target;
        startTime = Time.time;
        onFinish = onFininshEvent;
    }

    void Update()
    {
        if (useLocal)
        {
            if (useSlerp)
            {
                // The fraction passes 1 after 0.5 s and is clamped; e.g. 0.1 s in gives 20% of the
                // way.
                transform.localPosition = Vector3.Slerp(initalPosition, targetPosition, (Time.time - startTime) / 0.5f);
            }
            else
            {
                transform.localPosition = Vector3.Lerp(initalPosition, targetPosition, (Time.time - startTime) / 0.5f);
            }

            // Snaps once within 0.1 units, so most tweens end just before the full half second.
            if (Vector3.Distance(transform.localPosition, targetPosition) < 0.1)
            {
                transform.localPosition = targetPosition;
                if (onFinish != null)
                {
                    onFinish.Invoke();
                }
                // Removing the component stops further Update calls; a later move needs a fresh
                // component.
                Destroy(this);
            }

        }
        else
        {
            if (useSlerp)
            {
                transform.position = Vector3.Slerp(initalPosition, targetPosition, (Time.time - startTime) / 0.5f);
            }
            else
            {
                transform.position = Vector3.Lerp(initalPosition, targetPosition, (Time.time - startTime) / 0.5f);
            }

            if (Vector3.Distance(transform.position, targetPosition) < 0.1)
            {
                transform.position = targetPosition;
                if (onFinish != null)
                {
                    onFinish.Invoke();
                }
                Destroy(this);
            }
        }
    }
}
