// Stand-in for the A* Pathfinding Project's Guid: a wrapper of System.Guid.
namespace Pathfinding.Util
{
	public struct Guid
	{
		readonly System.Guid value;

		Guid (System.Guid value)
		{
			this.value = value;
		}

		public static Guid NewGuid ()
		{
			return new Guid(System.Guid.NewGuid());
		}

		public override string ToString ()
		{
			return value.ToString();
		}
	}
}
