/*
 * Adapts the tech tree view to the GUI screen interface. It reports fixed settings (full screen,
 * full-screen top bar, GUI-only shortcuts), forwards Show, Hide, IsActive and Refresh to the view,
 * and notifies shown listeners after each Show.
 */
using Framework.ES;
using System;
using System.Runtime.CompilerServices;

internal sealed class TechTreeScreen : GuiScreen, IComponent
{
	public TechTree techTreeView;

	private Action displayTechTreeScreen = delegate
	{
	};

	[MethodImpl(MethodImplOptions.Synchronized)]
	public void AddShownListener(Action method)
	{
		this.displayTechTreeScreen += method;
	}

	[MethodImpl(MethodImplOptions.Synchronized)]
	public void RemoveShownListener(Action method)
	{
		this.displayTechTreeScreen -= method;
	}

	public GuiScreens GetScreen()
	{
		return GuiScreens.TechTree;
	}

	public TopBarStyle GetTopBarStyle()
	{
		return TopBarStyle.FullScreenInterface;
	}

	public ShortCutMode GetShortCutMode()
	{
		return ShortCutMode.OnlyGUINoSwitching;
	}

	public bool IsFullScreen()
	{
		return true;
	}

	public ScreenOpenResult Show()
	{
		this.techTreeView.Show();
		// The initial empty delegate lets this call run even when no listener has been added.
		this.displayTechTreeScreen();
		return ScreenOpenResult.Idle;
	}

	public bool Hide()
	{
		this.techTreeView.Hide();
		return true;
	}

	public bool IsActive()
	{
		return this.techTreeView.IsActive();
	}

	internal void RefreshTree()
	{
		this.techTreeView.Refresh();
	}
}
