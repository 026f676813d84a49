/// <summary>
/// Pools the scene's pooled objects, by type.
/// </summary>
public class ObjectPooler : Pooler<ObjectPooler.ObjectType> {

	public static ObjectPooler current;

	public enum ObjectType { PowerUp, Cartridge, BossEnemy, EnemyPieces, Bullethole, HitEffect, BloodSplatter, Enemy }

	protected override void Awake()
	{
		current = this;
		base.Awake();
	}
}
