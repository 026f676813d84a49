// Stand-in for Unity's engine (UnityEngine, UnityEngine.SceneManagement, UnityEngine.Advertisements):
// application, time, input, logging, prefs, resources, coroutine yields and attributes.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum NetworkReachability
	{
		NotReachable,
		ReachableViaCarrierDataNetwork,
		ReachableViaLocalAreaNetwork
	}

	public static class Application
	{
		internal static int level = -1;
		internal static string levelName = "";
		/// <summary>
		/// Starts at NotReachable and holds whatever the host sets, unlike Unity, which reports the
		/// device's real network state.
		/// </summary>
		internal static NetworkReachability reachability = NetworkReachability.NotReachable;

		public static int targetFrameRate = -1;

		public static int loadedLevel { get { return level; } }
		public static string loadedLevelName { get { return levelName; } }
		public static NetworkReachability internetReachability { get { return reachability; } }

		/// <summary>Loads the scene at the start of the next frame.</summary>
		public static AsyncOperation LoadLevelAsync(int index) { return Engine.LoadSceneAsync(index); }

		/// <summary>
		/// Only prints the URL, unlike Unity, which opens it.
		/// </summary>
		public static void OpenURL(string url) { Console.WriteLine("Application.OpenURL: " + url); }
	}

	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static float unscaledDeltaTime { get; internal set; }
		public static float timeScale = 1f;
	}

	public enum KeyCode
	{
		Escape,
		Menu
	}

	public static class Input
	{
		internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();

		public static float GetAxis(string axisName)
		{
			float value;
			return axes.TryGetValue(axisName, out value) ? value : 0f;
		}

		public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogWarning(object message) { Console.WriteLine(message); }
		/// <summary>
		/// Draws nothing, unlike Unity, which draws the line in the Scene view.
		/// </summary>
		public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration) { }
	}

	/// <summary>Saved settings, kept in memory for the run.</summary>
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, string> values = new Dictionary<string, string>();

		public static void SetString(string key, string value) { values[key] = value; }

		public static string GetString(string key)
		{
			string value;
			return values.TryGetValue(key, out value) ? value : "";
		}

		public static bool HasKey(string key) { return values.ContainsKey(key); }
		/// <summary>
		/// Does nothing here, unlike Unity, which writes the prefs to storage.
		/// </summary>
		public static void Save() { }
		public static void DeleteAll() { values.Clear(); }
	}

	public static class Resources
	{
		public static Object Load(string path, Type systemTypeInstance)
		{
			Object asset = Engine.LoadResource(path);
			return systemTypeInstance.IsInstanceOfType(asset) ? asset : null;
		}
	}

	public class YieldInstruction
	{
	}

	public class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal object waitFor;
		internal float resumeTime;
		internal int yieldFrame;
		internal bool finished;
	}

	public class AsyncOperation : YieldInstruction
	{
		public bool isDone { get; internal set; }
		public bool allowSceneActivation = true;
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute
	{
	}

	public class PropertyAttribute : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
	public class HeaderAttribute : PropertyAttribute
	{
		public readonly string header;

		public HeaderAttribute(string header) { this.header = header; }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class TooltipAttribute : PropertyAttribute
	{
		public readonly string tooltip;

		public TooltipAttribute(string tooltip) { this.tooltip = tooltip; }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class RangeAttribute : PropertyAttribute
	{
		public readonly float min;
		public readonly float max;

		public RangeAttribute(float min, float max)
		{
			this.min = min;
			this.max = max;
		}
	}

	[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
	public class SpaceAttribute : PropertyAttribute
	{
		public readonly float height;

		public SpaceAttribute(float height) { this.height = height; }
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		public Type m_Type0;

		public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ExecuteInEditMode : Attribute
	{
	}

	/// <summary>Achievements: each report is printed and answered as accepted.</summary>
	public static class Social
	{
		public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			Console.WriteLine("Social.ReportProgress: " + achievementID + " " + progress);
			if (callback != null)
				callback(true);
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		public static void LoadScene(int sceneBuildIndex) { Engine.LoadScene(sceneBuildIndex); }
	}
}

namespace UnityEngine.Advertisements
{
	/// <summary>Video ads: prints what it is asked to do.</summary>
	public static class Advertisement
	{
		/// <summary>
		/// Fixed to true, unlike Unity Ads, which depends on the platform.
		/// </summary>
		public static bool isSupported { get { return true; } }

		public static void Initialize(string gameId) { Console.WriteLine("Advertisement.Initialize: " + gameId); }

		public static void Show() { Console.WriteLine("Advertisement.Show: interstitial shown"); }
	}
}
