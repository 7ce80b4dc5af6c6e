/*
 * Drives a popup that registers itself with the injected ConnectionStatus as eax and starts
 * hidden. PlayShowAnimations and PlayHideAnimations post Fabric sound events and play the named
 * clips on the child Animation. Hiding is delayed: an iterator waits for the closing clip's
 * length, then deactivates the object, clears opened and toggles GuiScreenManager to
 * GuiScreens.None with Hide. IsActive returns true from the moment showing starts until that delay
 * ends.
 */
using System;
using Fabric;
using Svelto.IoC;
using Svelto.Context;
using System.Collections;
using UnityEngine;

public sealed class RangeUpWidget : MonoBehaviour, InjectableBehaviour
{
    public string openingAnimationName = ResourceStrings.DecodeString(-1506084422);

    public string closingAnimationName = ResourceStrings.DecodeString(-1506084464);

    private Animation widgetAnimation;

    private bool opened;
    private ConnectionStatus presenter;
    private GuiScreenManager screenController;
    [Inject]
    internal ConnectionStatus Presenter
    {
        private get
        {
            return presenter;
        }
        set
        {
            presenter = value;
        }
    }
    [Inject]
    internal GuiScreenManager ScreenController
    {
        private get
        {
            return screenController;
        }
        set
        {
            screenController = value;
        }
    }
    public void OnDependenciesInjected()
    {
        Presenter.eax = this;
    }
	private void Start()
	{
        widgetAnimation = GetComponentInChildren<Animation>();
        // Caches the child Animation before hiding the object, because both play methods rely on
        // this cached reference.
        base.gameObject.SetActive(false);
    }
	private void OnDisable()
	{
        // Disabling the object cancels any pending HideAfterDelay, so in that case its
        // deactivation, opened reset and screen toggle never happen.
        base.StopAllCoroutines();
}
    public bool IsActive()
	{
        return opened;
    }
    public void PlayShowAnimations()
	{
        base.gameObject.SetActive(true);
        EventManager.Instance.PostEvent(ResourceStrings.DecodeString(-1506093206), EventAction.PlaySound);
        widgetAnimation.Play(openingAnimationName);
        opened = true;
    }
    public void PlayHideAnimations()
	{
        EventManager.Instance.PostEvent(ResourceStrings.DecodeString(-1506093439), EventAction.PlaySound);
        widgetAnimation.Play(closingAnimationName);
        // The wait equals the closing clip's length, so a 0.5-second clip keeps the widget visible
        // for 0.5 seconds before it is deactivated.
        base.StartCoroutine(HideAfterDelay(widgetAnimation[closingAnimationName].length));
    }
	[System.Diagnostics.DebuggerHiddenAttribute]
    private System.Collections.IEnumerator HideAfterDelay(float delay)
	{
        return new RangeUpWidget.HideDelayIterator() { delaySeconds = delay, delayCopy = delay, owner = this };
	}
    public void SetValues(uint oldRange, uint newRange)
	{
  }
	private void PlayCountSound()
	{
        EventManager.Instance.PostEvent(ResourceStrings.DecodeString(-1506146698), EventAction.PlaySound);
    }
	private void OnCountStep()
	{
    }
	private void PlayCountEndSound()
	{
        EventManager.Instance.PostEvent(ResourceStrings.DecodeString(-1506146724), EventAction.PlaySound);
    }
	private sealed class HideDelayIterator : System.Collections.Generic.IEnumerator<object>, System.Collections.IEnumerator, System.IDisposable
	{
        internal float delaySeconds;
        internal int state;
        internal object current;
        internal float delayCopy;
        internal RangeUpWidget owner;
		[System.Diagnostics.DebuggerHiddenAttribute]
		public HideDelayIterator()
		{
		}

        object System.Collections.Generic.IEnumerator<System.Object>.Current
        {
            [System.Diagnostics.DebuggerHiddenAttribute]
            get
            {
                return current;
            }
        }

        object System.Collections.IEnumerator.Current
        {
            [System.Diagnostics.DebuggerHiddenAttribute]
            get
            {
                return current;
            }
            
        }

        /// <summary>
        /// Two-step state machine. State 0 yields a WaitForSeconds and moves to state 1. State 1
        /// runs the hide steps and returns false to end the coroutine. Because state is set to -1
        /// on entry, any later MoveNext or Dispose ends the coroutine without repeating work.
        /// </summary>
        public bool MoveNext()
        {
            var currentState = this.state;
            this.state = -1;
            switch (currentState)
            {
                case 0:
                    this.current = new WaitForSeconds(this.delaySeconds);
                    this.state = 1;
                    return true;
                case 1:
                    this.owner.gameObject.SetActive(false);
                    this.owner.opened = false;
                    this.owner.ScreenController.ToggleScreen(GuiScreens.None, GuiInputType.Hide);
                    this.state = -1;
                    break;
            }
            return false;
        }
        [System.Diagnostics.DebuggerHiddenAttribute]
        public void Dispose()
        {
            this.state = -1;
        }

        [System.Diagnostics.DebuggerHiddenAttribute]
        public void Reset()
        {
            throw new System.NotSupportedException();
        }
		
	}
}
