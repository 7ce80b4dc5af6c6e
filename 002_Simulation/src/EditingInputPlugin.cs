using System;
using Framework.ES;

/// <summary>
/// Reads the editing buttons and axes once per Execute and passes one InputEditingData to every
/// registered editing component.
/// </summary>
internal sealed class EditingInputPlugin : IComponent, IInputPlugin
{
  /// <summary>
  /// The empty default handler lets Execute raise the event even when no component is registered.
  /// </summary>
  private event Action<InputEditingData> OnEditingInput = delegate { };

  public void RegisterComponent(IInputComponent component)
  {
    // Components that don't implement IEditingInputComponent are ignored, so registering any input
    // component is harmless.
    IEditingInputComponent editingComponent = component as IEditingInputComponent;
    if (editingComponent != null)
      this.OnEditingInput += new Action<InputEditingData>(editingComponent.HandleEditingInput);
  }

  public void UnregisterComponent(IInputComponent component)
  {
    IEditingInputComponent editingComponent = component as IEditingInputComponent;
    if (editingComponent != null)
      this.OnEditingInput -= new Action<InputEditingData>(editingComponent.HandleEditingInput);
  }

  public void Execute()
  {
    InputEditingData data = new InputEditingData();
    // A button press overrides the axis for this frame and forces the rotation value to exactly 1.
    if (InputManager.GetInstance().GetButtonDown(ResourceStrings.DecodeString(-1506105656)))
    {
      data.Set(EditingInputAxis.ROTATE_CUBE, 1f);
    }
    else
    {
      float axis = InputManager.GetInstance().GetAxis(ResourceStrings.DecodeString(-1506105683));
      data.Set(EditingInputAxis.ROTATE_CUBE, axis);
    }
    if (InputManager.GetInstance().GetButtonDown(ResourceStrings.DecodeString(-1506111359)))
      data.Set(EditingInputAxis.QUIT, 1f);
    this.OnEditingInput(data);
  }
}
