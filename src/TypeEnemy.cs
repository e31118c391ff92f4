/// <summary>
/// Names four kinds of enemy, held as the values 0 to 3.
/// </summary>
public enum TypeEnemy
{
	Enemy,
	Enemy2,
	Enemy3,
	Enemy4
}
