// Stand-in for the A* Pathfinding Project's types that the scripts name: a path (linked through
// next, as LockFreeStack stacks them), scan progress, a graph node and a graph.
namespace Pathfinding
{
	public class Path
	{
		public Path next;
	}

	public class Progress
	{
	}

	public class GraphNode
	{
	}

	public class NavGraph
	{
	}
}
