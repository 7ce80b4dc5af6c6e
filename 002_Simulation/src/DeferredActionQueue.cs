/*
 * Holds callbacks until Flush is first called, then runs them in the order added; after that, Run
 * invokes each new callback at once.
 */
using System;
using UnityEngine;

sealed class DeferredActionQueue
{
    private Action eventTrigger;
    private bool triggered;

    public DeferredActionQueue()
    {
        eventTrigger = () => { };
    }

    public void Run(Action callback)
    {
        if (triggered)
        {
            callback();
        }
        else
        {
            eventTrigger += callback;
        }
    }

    public void Flush()
    {
        triggered = true;
        eventTrigger();
        eventTrigger = () => { };
    }
}
