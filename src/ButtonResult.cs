/// <summary>
/// What the pointer did to a button in this OnGUI call.
/// </summary>
public struct ButtonResult
{
	public bool Pressed;
	public bool Released;
}
