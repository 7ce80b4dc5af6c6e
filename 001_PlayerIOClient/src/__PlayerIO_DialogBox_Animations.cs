/*
 * Holds the dialog box's textures, its shared margin and bar sizes, and its animation state. On
 * Start it builds solid-colour textures for the bars and the content. Location turns a size and an
 * anchor into a screen rectangle that is kept within the screen.
 */
using System;
using UnityEngine;

public partial class __PlayerIO_DialogBox_Animations : MonoBehaviour {
	private Texture2D topBar;
	private Texture2D bottomBar;
	private Texture2D content;
	internal PlayerIOClient.Internal.unity3d_webview WebView;
	internal bool WebViewLoaded;
	internal static int Margin;
	internal static int BarHeight;

	private Location current;
	private float animationStart;
	private float animationEnd;
	private Location animationTarget;

	private PlayerIOClient.Callback animationCallback;

	public void Start() {
		topBar = createTexture("topbar", new Color(0.078f, 0.569f, 0.824f, 255));
		content = createTexture("content", Color.white);
		bottomBar = createTexture("bottombar", new Color(0.078f, 0.569f, 0.824f, 255));
	}

	/// <summary>
	/// Fills a 10 by 10 texture pixel by pixel and then calls Apply, which commits the pixels; GUI
	/// drawing stretches it to any rectangle.
	/// </summary>
	private Texture2D createTexture(string name, Color color) {
		Texture2D texture = new Texture2D(10, 10);
		for (int x = 0; x != texture.width; x++) {
			for (int y = 0; y != texture.height; y++) {
				texture.SetPixel(x, y, color);
			}
		}
		texture.Apply();
		return texture;
	}

	internal class Location {
		public int Width;
		public int Height;
		public Anchor Anchor;
		
		/// <summary>
		/// Clamps width to the screen minus Margin on both sides, for example 1000 on an 800 wide
		/// screen with Margin 20 gives 760; height also loses both bar heights. Center centres the
		/// box, Top places it entirely above the screen, and any other anchor throws.
		/// </summary>
		public Rect GetScreenRect() {
			int w = (int)Math.Min(Width, Screen.width - Margin * 2);
			int h = (int)Math.Min(Height, Screen.height - Margin * 2 - BarHeight * 2);
			if (Anchor == Anchor.Center) {
				return new Rect(Screen.width / 2 - w / 2, Screen.height / 2 - h / 2, w, h);
			}
			else if (Anchor == Anchor.Top) {
				return new Rect(Screen.width / 2 - w / 2, -h - BarHeight * 2, w, h);
			}
			throw new NotImplementedException();
		}
	}

	internal enum Anchor {
		Top,
		Center
	}
}
