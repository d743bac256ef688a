/*
 * A singleton that plays the screen-transition animation and holds one action, run when
 * AnimationReume is called back after the animation.
 */
using UnityEngine;
using System;

public class TransitionMananger : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake, so the last instance to wake is the one used.
    /// </summary>
    public static TransitionMananger instance;

    [SerializeField]
    private Animation anim;
    private Action action;

    private void Awake()
    {
        instance = this;
    }

    public void PlayAnimation()
    {
        anim.Play("ScreenTransmission");
    }

    public void PlayAnimation(Action newAction)
    {
        anim.Play("ScreenTransmission");
        action = newAction;
    }

    public void AnimationReume()
    {
        if (action != null)
        {
            action.Invoke();
            // Cleared so the action runs at most once per PlayAnimation call.
            action = null;
        }
    }

    internal void PlayAnimation(Action<levelData, int, int> startGame)
    {
    }
}
