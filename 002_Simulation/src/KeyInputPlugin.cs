using System;
using System.Collections.Generic;
using UnityEngine;
using Framework.ES;

/// <summary>
/// Polls the keyboard every Execute and passes the current frame's pressed-key map to registered
/// listeners.
/// </summary>
internal sealed class KeyInputPlugin : IComponent, IInputPlugin
{
	private Array m_keyCodes;

	private Dictionary<KeyCode, bool> m_pressedKeys = new Dictionary<KeyCode, bool>();

	private event Action<Dictionary<KeyCode, bool>> m_onKeysPressed = delegate { };

	public KeyInputPlugin()
	{
		this.m_keyCodes = Enum.GetValues(typeof(KeyCode));
	}

	public void RegisterComponent(IInputComponent component)
	{
		if (component is IKeyPressListener)
		{
			this.m_onKeysPressed += new Action<Dictionary<KeyCode, bool>>((component as IKeyPressListener).OnKeysPressed);
		}
	}

	public void UnregisterComponent(IInputComponent component)
	{
		if (component is IKeyPressListener)
		{
			this.m_onKeysPressed -= new Action<Dictionary<KeyCode, bool>>((component as IKeyPressListener).OnKeysPressed);
		}
	}

	public void Execute()
	{
		this.m_pressedKeys.Clear();
		if (Input.anyKeyDown)
		{
			for (int i = 0; i < this.m_keyCodes.Length; i++)
			{
				KeyCode keyCode = (KeyCode)this.m_keyCodes.GetValue(i);
				if (Input.GetKeyDown(keyCode))
				{
					// The map is cleared at the start of each Execute, so it holds only the keys
					// pressed this frame.
					this.m_pressedKeys[keyCode] = true;
				}
			}
		}
		// Listeners are called every frame, even when no key went down.
		this.m_onKeysPressed(this.m_pressedKeys);
	}
}
