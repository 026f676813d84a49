// The start: loads the menu and turns typed commands, one a line, into what Unity's player and the
// player's touches would do (README lists the commands).
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using SecPlayerPrefs;

public static class Program
{
	public static void Main()
	{
		Scenes.Register();
		SceneManager.LoadScene(0);
		Engine.Step();
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			if (line.Trim().Length == 0 || line.TrimStart().StartsWith("#"))
				continue;
			try
			{
				Execute(line.Trim().Split(' ', 4, StringSplitOptions.RemoveEmptyEntries));
			}
			catch (Exception e)
			{
				Console.WriteLine("error: " + (e.InnerException ?? e).Message);
			}
		}
	}

	public static void Execute(string[] words)
	{
		switch (words[0])
		{
			case "load":
				SceneManager.LoadScene(int.Parse(words[1]));
				Engine.Step();
				break;
			case "call":
				Call(words[1], words[2], words.Length > 3 ? words[3] : null);
				break;
			case "stick":
				Hold<CNJoystick>("Joystick", words);
				break;
			case "pad":
				Hold<CNTouchpad>("Touchpad", words);
				break;
			case "axis":
				Engine.SetAxis(string.Join(" ", words.Skip(1).Take(words.Length - 2)), Number(words[words.Length - 1]));
				break;
			case "key":
				Engine.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), words[1]));
				Engine.Step();
				break;
			case "pref":
				Pref(words[1], string.Join(" ", words.Skip(2)));
				break;
			case "wait":
				Engine.Run(Number(words[1]));
				break;
			case "screen":
				Screen();
				break;
			case "seed":
				UnityEngine.Random.InitState(int.Parse(words[1]));
				break;
			default:
				Console.WriteLine("unknown command: " + words[0]);
				break;
		}
	}

	static float Number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	static void Hold<T>(string tag, string[] words) where T : CNAbstractController
	{
		T control = GameObject.FindGameObjectWithTag(tag).GetComponent<T>();
		control.SetAxis("Horizontal", Number(words[1]));
		control.SetAxis("Vertical", Number(words[2]));
	}

	/// <summary>What a Button's onClick or an EventTrigger does: a public method of a component on
	/// the named object (or its UnityEvent field, such as a Button's onClick), else a public static
	/// method of the named type.</summary>
	static void Call(string target, string method, string argument)
	{
		GameObject go = GameObject.Find(target);
		if (go != null)
		{
			foreach (Component c in go.GetComponents<Component>())
			{
				MethodInfo m = Method(c.GetType(), method, BindingFlags.Instance, argument);
				if (m != null)
				{
					m.Invoke(c, Arguments(m, argument));
					return;
				}
				FieldInfo f = c.GetType().GetField(method, BindingFlags.Instance | BindingFlags.Public);
				if (f != null && f.GetValue(c) is UnityEvent)
				{
					((UnityEvent)f.GetValue(c)).Invoke();
					return;
				}
			}
			throw new ArgumentException(target + " has no method " + method);
		}
		Type type = AppDomain.CurrentDomain.GetAssemblies().SelectMany(a => a.GetTypes()).FirstOrDefault(t => t.Name == target);
		MethodInfo s = type == null ? null : Method(type, method, BindingFlags.Static, argument);
		if (s == null)
			throw new ArgumentException("no object or type " + target + " with " + method);
		s.Invoke(null, Arguments(s, argument));
	}

	static MethodInfo Method(Type type, string name, BindingFlags kind, string argument)
	{
		return type.GetMethods(kind | BindingFlags.Public).FirstOrDefault(m => m.Name == name && m.GetParameters().Length == (argument == null ? 0 : 1));
	}

	static object[] Arguments(MethodInfo m, string argument)
	{
		if (argument == null)
			return new object[0];
		Type t = m.GetParameters()[0].ParameterType;
		if (t.IsEnum)
			return new[] { Enum.Parse(t, argument) };
		if (typeof(Component).IsAssignableFrom(t))
			return new object[] { GameObject.Find(argument).GetComponent(t) };
		return new[] { Convert.ChangeType(argument, t, CultureInfo.InvariantCulture) };
	}

	/// <summary>Saves a setting as the settings screen would; the value's form picks its type.</summary>
	static void Pref(string key, string value)
	{
		int i;
		float f;
		bool b;
		if (bool.TryParse(value, out b))
			SecurePlayerPrefs.SetBool(key, b);
		else if (int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out i))
			SecurePlayerPrefs.SetInt(key, i);
		else if (float.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out f))
			SecurePlayerPrefs.SetFloat(key, f);
		else
			SecurePlayerPrefs.SetString(key, value);
		SecurePlayerPrefs.Save();
	}

	/// <summary>The scene's name and time, the main camera, every active enabled Text, every shown
	/// CanvasGroup and every active Button.</summary>
	static void Screen()
	{
		Console.WriteLine("scene " + Application.loadedLevelName + ", time " + Time.time.ToString("F2", CultureInfo.InvariantCulture));
		Camera cam = Camera.main;
		if (cam != null)
			Console.WriteLine("camera at " + cam.transform.position + ", angles " + cam.transform.eulerAngles + ", fov " + cam.fieldOfView.ToString("F1", CultureInfo.InvariantCulture));
		foreach (Text t in UnityEngine.Object.FindObjectsOfType<Text>().Where(t => t.enabled))
			Console.WriteLine("  " + t.name + ": " + t.text.Replace("\n", " | "));
		foreach (CanvasGroup g in UnityEngine.Object.FindObjectsOfType<CanvasGroup>().Where(g => g.alpha > 0))
			Console.WriteLine("  [shown] " + g.name);
		foreach (Button b in UnityEngine.Object.FindObjectsOfType<Button>())
			Console.WriteLine("  [button] " + b.name + (b.interactable ? "" : " (locked)"));
	}
}
