/// <summary>
/// Tells Item_Coin_Controller whether its prefab shows a sprite or a text.
/// </summary>
public enum TypeItem
{
	sprite,
	text
}
