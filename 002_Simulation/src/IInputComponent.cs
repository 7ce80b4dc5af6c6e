/// <summary>Marks a component that input plugins hand their input to.</summary>
internal interface IInputComponent
{
}
