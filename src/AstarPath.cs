/*
 * Declares the pathfinding callback signatures and option enums; the delegates hand a progress,
 * node, graph, path or AstarPath component to listeners, and every enum member has an explicit
 * integer.
 */
using UnityEngine;
using Pathfinding;

public delegate void OnScanStatus (Progress progress);

public delegate void NodeDelegate (GraphNode node);

public delegate void OnScanDelegate (AstarPath script);

/// <summary>
/// Delegate called when a path is calculated.
/// </summary>
public delegate void OnPathDelegate (Path p);

public delegate void OnGraphDelegate (NavGraph graph);

/// <summary>
/// Unlike the other delegates it returns a value, an array of points built from a path and the
/// current position.
/// </summary>
public delegate Vector3[] GetNextTargetDelegate (Path p, Vector3 currentPosition);

public enum ConnectionType {
	Connection = 0,
	ModifyNode = 1
}

public enum GraphDebugMode {
	Areas = 0,
	G = 1,
	H = 2,
	F = 3,
	Penalty = 4,
	Connections = 5,
	Tags = 6
}

public enum GraphUpdateThreading {
	UnityThread = 0,
	SeparateThread = 1,
	SeparateAndUnityInit = 2
}

public enum Heuristic {
	Manhattan = 0,
	DiagonalManhattan = 1,
	Euclidean = 2,
	None = 3
}

public enum PathCompleteState {
	NotCalculated = 0,
	Error = 1,
	Complete = 2,
	Partial = 3
}

public enum PathLog {
	None = 0,
	Normal = 1,
	Heavy = 2,
	InGame = 3,
	OnlyErrors = 4
}

public enum PathState {
	Created = 0,
	PathQueue = 1,
	Processing = 2,
	ReturnQueue = 3,
	Returned = 4
}

public enum ThreadCount {
	/// <summary>
	/// Negative values mark the automatic modes, leaving zero and upward equal to the thread count.
	/// </summary>
	AutomaticLowLoad = -1,
	AutomaticHighLoad = -2,
	None = 0,
	One = 1,
	Two = 2,
	Three = 3,
	Four = 4,
	Five = 5,
	Six = 6,
	Seven = 7,
	Eight = 8
}
