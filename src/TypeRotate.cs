/// <summary>
/// An enum of two values: Rotate_Left as 0 and Rotate_Right as 1.
/// </summary>
public enum TypeRotate
{
	Rotate_Left,
	Rotate_Right
}
