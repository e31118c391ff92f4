/// <summary>
/// An enum of two values: Ngang as 0 and Doc as 1.
/// </summary>
public enum TypeMatCong
{
	Ngang,
	Doc
}
