/// <summary>
/// An enemy type's name is the name of its prefab.
/// </summary>
public enum EnemyType
{
    BasicEnemy
}
