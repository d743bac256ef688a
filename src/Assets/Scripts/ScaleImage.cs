/*
 * Scales a RectTransform between zero and one over half a second, then runs an optional callback
 * and destroys itself. Update reads the transform set by SetTweenFowrad or SetTweenBack, so one of
 * them has to be called right after the component is added, and each tween needs a fresh
 * component.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class ScaleImage : MonoBehaviour
{

    private RectTransform trans;
    private Vector3 initalPosition;
    private Vector3 targetPosition;

    private float startTime;
    private Action onFinish;

    public void SetTweenFowrad(RectTransform transform, Action onFininshEvent = null)
    {
        initalPosition = new Vector3(0, 0);
        targetPosition = new Vector3(1, 1);
        startTime = Time.time;
        trans = transform;
        onFinish = onFininshEvent;
    }



    public void SetTweenBack(RectTransform transform, Action onFininshEvent = null)
    {
        initalPosition = new Vector3(1, 1);
        targetPosition = new Vector3(0, 0);
        startTime = Time.time;
        trans = transform;
        onFinish = onFininshEvent;
    }


    // Update is called once per frame
    void Update()
    {
        // The fraction reaches 1 after 0.5 seconds and Lerp clamps beyond that; e.g. 0.25 s after
        // SetTweenFowrad the scale is 0.5.
        trans.localScale = Vector3.Lerp(initalPosition, targetPosition, (Time.time - startTime) / 0.5f);

        // Once within 0.1 of the target the scale snaps to it, so the finish comes slightly before
        // the full half second.
        if (Vector3.Distance(trans.localScale, targetPosition) < 0.1)
        {
            trans.localScale = targetPosition;
            if (onFinish != null)
            {
                onFinish.Invoke();
            }
            Destroy(this);
        }
    }
}
