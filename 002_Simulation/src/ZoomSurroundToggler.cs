/*
 * Shows a surround overlay only while aiming is zoomed, fading its child sprites from half to full
 * opacity. Setup happens in OnDependenciesInjected: it subscribes to aim-state changes on the
 * injected AimZoomController, caches the child sprites with one tweener slot each, and hides the
 * object. OnDestroy unsubscribes and kills any tweens that were started.
 */
using UnityEngine;
using Svelto.IoC;
using Holoville.HOTween;

public class ZoomSurroundToggler : MonoBehaviour, InjectableBehaviour
{
	[Inject]
	internal AimZoomController EventBus
	{
		private get
		{
			return this.zoomDefinition;
		}
		set
		{
			this.zoomDefinition = value;
		}
	}
	
	public void OnDependenciesInjected()
	{
		this.EventBus.AddAimStateListener(onConfigChanged);
		// The sprites are collected while the object is still active, and the tweener array is
		// sized to match, so index i in both arrays refers to the same sprite.
		this.surroundSprites = this.GetComponentsInChildren<UISprite>();
		this.tweeners = new Tweener[this.surroundSprites.Length];
		this.gameObject.SetActive(false);
	}

	private void OnDestroy()
	{
		// OnDestroy relies on OnDependenciesInjected having run, since EventBus and tweeners are
		// used here without checks.
		this.EventBus.RemoveAimStateListener(onConfigChanged);

		for (int i = 0; i < this.tweeners.Length; i++)
		{	
			Tweener tweener = this.tweeners[i];
			
			if (tweener != null)
				tweener.Kill();
		}
	}
	
	private void onConfigChanged(ZoomState newState, float oldTimeMultiplier)
	{
		// The surround is only visible while zoomed
		this.gameObject.SetActive(newState == ZoomState.ZOOMED);
		
		if (newState == ZoomState.ZOOMED)
		{
			// Sprite counter
			int i;
			Color color;
			
			// Reset all the children sprite colouring
			for (i = 0; i < this.surroundSprites.Length; i++)
			{
				color = this.surroundSprites[i].color;
				// Alpha is forced to 0.5 before each fade, so every zoom-in starts from the same
				// half-transparent state.
				color.a = 0.5f;
				this.surroundSprites[i].color = color;
			}
			
			// Start fading in the surround
			for (i = 0; i < this.surroundSprites.Length; i++)
			{
				// The tween moves color to Color.black, whose alpha is 1, linearly over
				// fadeInTime. With the default of 0.2, alpha rises from 0.5 to 1 in 0.2 seconds
				// while RGB also moves to black.
				this.tweeners[i] = HOTween.To(this.surroundSprites[i], this.fadeInTime, new TweenParms()
					.Prop("color", Color.black)
					.Ease(EaseType.Linear));
		
				this.tweeners[i].Play();
			}
		}
	}
	
	public float fadeInTime = 0.2f;
	
	private UISprite[] surroundSprites;
	private Tweener[] tweeners;
	
	private AimZoomController zoomDefinition;
	
}
