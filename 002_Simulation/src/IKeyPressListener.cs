using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// An input component that KeyInputPlugin tells, each frame, which keys are pressed.
/// </summary>
internal interface IKeyPressListener : IInputComponent
{
    void OnKeysPressed(Dictionary<KeyCode, bool> pressedKeys);
}
