/*
 * Animates and draws the dialog box frame through Unity's immediate-mode GUI. Animate either
 * places the box at a location at once or records a target location together with a start and end
 * time. OnGUI runs every frame: it eases from the current rectangle toward the target with
 * SmoothStep, draws the top bar, content and bottom bar, positions the web view, and runs the
 * callback of an animation that has just finished.
 */
using UnityEngine;
using PlayerIOClient.Internal;

public partial class __PlayerIO_DialogBox_Animations : MonoBehaviour {
	/// <summary>
	/// With duration &lt;= 0 the box jumps straight to the new location and the given callback is
	/// neither stored nor run.
	/// </summary>
	internal void Animate(__PlayerIO_DialogBox_Animations.Anchor anchor, int contentWidth, int contentHeight, bool loading, float duration = 0, PlayerIOClient.Callback animationCallback = null) {
		if (duration > 0) {
			// When an animation is already under way, the new one starts from the size drawn last,
			// so it carries on from where the box is now instead of from the old start.
			if (animationTarget != null) {
				current = new Location() {
					Anchor = anchor,
					Height = (int)lastDraw.height,
					Width = (int)lastDraw.width
				};
			}
			animationTarget = new Location() {
				Anchor = anchor,
				Height = contentHeight,
				Width = contentWidth
			};
			animationStart = Time.time;
			animationEnd = Time.time + duration;
			this.animationCallback = animationCallback;
		} else {
			current = new Location() {
				Anchor = anchor,
				Height = contentHeight,
				Width = contentWidth
			};
			// A jump ends a running animation, whose callback still runs.
			PlayerIOClient.Callback pending = this.animationCallback;
			animationTarget = null;
			this.animationCallback = null;
			if (pending != null)
				pending();
		}
	}

	private Rect lastDraw;

	public void OnGUI() {
		// The callback is held in a local and run only after drawing, when the animation state is
		// already cleared, so a callback that calls Animate again starts from a settled state.
		PlayerIOClient.Callback animationCallback = null;
		Rect rect = current.GetScreenRect();
		if (animationTarget != null) {
			float duration = animationEnd - animationStart;
			float elapsed = Time.time - animationStart;
			// For example, with a 0.5 second duration and 0.25 seconds elapsed, update is 0.5, and
			// each edge is halfway between its start and target values after SmoothStep easing.
			float update = elapsed / duration;

			if (update >= 1) {
				current = animationTarget;
				animationCallback = this.animationCallback;
				this.animationCallback = null;
				animationTarget = null;
			} else {
				Rect target = animationTarget.GetScreenRect();
				rect = new Rect(
					Mathf.SmoothStep(rect.x, target.x, update),
					Mathf.SmoothStep(rect.y, target.y, update),
					Mathf.SmoothStep(rect.width, target.width, update),
					Mathf.SmoothStep(rect.height, target.height, update));
			}
		}
		GUI.depth = -99999;
		// The bars sit BarHeight tall directly above and below the content rectangle, so the whole
		// frame is two bar heights taller than the content.
		GUI.DrawTexture(new Rect(rect.x, rect.y - BarHeight, rect.width, BarHeight), topBar);
		GUI.DrawTexture(new Rect(rect.x, rect.y, rect.width, rect.height), content);
		GUI.DrawTexture(new Rect(rect.x, rect.y + rect.height, rect.width, BarHeight), bottomBar);
		lastDraw = rect;
		// The web view is shown only when no animation is running and it has loaded, and hidden
		// only when no animation is running and it has not loaded; during an animation both flags
		// are false.
		var animating = animationTarget != null;
		var displayWebView = !animating && WebViewLoaded;
		var hideWebView = !animating && !WebViewLoaded;
		WebView.UpdateDisplay((int)rect.y, (int)rect.x, (int)rect.width, (int)rect.height, displayWebView, hideWebView);
		if (animationCallback != null) {
			animationCallback();
		}
	}
}
