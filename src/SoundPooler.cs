/// <summary>
/// Pools the scene's sound objects, by type.
/// </summary>
public class SoundPooler : Pooler<SoundPooler.ObjectType> {

	public static SoundPooler current;

	public enum ObjectType { ExlosionSound, HitMetalSound }

	protected override void Awake()
	{
		current = this;
		base.Awake();
	}
}
