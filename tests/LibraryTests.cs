/*
 * Checks the libraries the game uses: secure prefs encryption and round trips, the XML data
 * manager, GUIDs for reference helpers, the lock-free path stack, and objects kept across scene
 * loads. Scene 3 runs the prefs demo, whose console output the first test reads line by line.
 */
using System.Linq;
using UnityEngine;
using SecPlayerPrefs;
using Pathfinding;
using Pathfinding.Util;
using Xunit;

public class LibraryTests : Game
{
	[Fact]
	public void SecurePrefsKeepValuesEncryptedAndTheDemoLogsWhatItSavedAsXml()
	{
		Load(3);
		// Lines are trimmed and blank ones dropped, so only the seven logged values are compared,
		// in order.
		Assert.Equal(new[] { "0.1", "True", "100", "amazing!", "True", "10", "tester" }, console.ToString().Split('\n').Select(l => l.Trim()).Where(l => l.Length > 0));
		// The raw value under the same key must not hold the plain text. SecurePlayerPrefs
		// decrypts it to XML containing the playID element.
		Assert.DoesNotContain("amazing", PlayerPrefs.GetString("string"));
		Assert.DoesNotContain("tester", PlayerPrefs.GetString("name"));
		Assert.Contains("<playID>tester</playID>", SecurePlayerPrefs.GetString("name"));
		SecureplayerPrefsDemoClass loaded = new SecureDataManager<SecureplayerPrefsDemoClass>("name").Get();
		Assert.Equal("tester", loaded.playID);
		Assert.Equal(10, loaded.type);
		Assert.True(loaded.incremental);
	}

	[Fact]
	public void SecurePrefsRoundTripEachTypeAndMissingKeysReadEmpty()
	{
		SecurePlayerPrefs.SetBool("b", true);
		SecurePlayerPrefs.SetInt("i", -42);
		SecurePlayerPrefs.SetFloat("f", 2.5f);
		SecurePlayerPrefs.SetString("s", "héllo wörld");
		// An empty string reads back as empty, the same as a missing key below, so GetString
		// cannot tell the two apart.
		SecurePlayerPrefs.SetString("e", "");
		Assert.True(SecurePlayerPrefs.GetBool("b"));
		Assert.Equal(-42, SecurePlayerPrefs.GetInt("i"));
		Assert.Equal(2.5f, SecurePlayerPrefs.GetFloat("f"));
		Assert.Equal("héllo wörld", SecurePlayerPrefs.GetString("s"));
		Assert.Equal("", SecurePlayerPrefs.GetString("e"));
		Assert.NotEqual("-42", PlayerPrefs.GetString("i"));
		SecurePlayerPrefs.SetBool("b", false);
		Assert.False(SecurePlayerPrefs.GetBool("b"));

		Assert.False(SecurePlayerPrefs.GetBool("none"));
		Assert.Equal(0, SecurePlayerPrefs.GetInt("none"));
		Assert.Equal(0f, SecurePlayerPrefs.GetFloat("none"));
		Assert.Equal("", SecurePlayerPrefs.GetString("none"));
		// A manager for a missing key yields a default object with an empty playID and a type of
		// 0.
		SecureplayerPrefsDemoClass fresh = new SecureDataManager<SecureplayerPrefsDemoClass>("none").Get();
		Assert.Equal("", fresh.playID);
		Assert.Equal(0, fresh.type);
	}

	[Fact]
	public void EachReferenceHelperGetsAUniqueGuidAndACopyGetsANewOne()
	{
		UnityReferenceHelper first = new GameObject("A").AddComponent<UnityReferenceHelper>();
		UnityReferenceHelper second = new GameObject("B").AddComponent<UnityReferenceHelper>();
		// The copy made by Instantiate gets its own GUID, so three helpers give three distinct
		// values and three creation lines.
		UnityReferenceHelper copy = Object.Instantiate(first.gameObject).GetComponent<UnityReferenceHelper>();
		string[] guids = { first.GetGUID(), second.GetGUID(), copy.GetGUID() };
		Assert.All(guids, g => Assert.True(System.Guid.TryParse(g, out _)));
		Assert.Equal(3, guids.Distinct().Count());
		Assert.Equal(3, console.ToString().Split('\n').Count(l => l.StartsWith("Created new GUID - ")));
	}

	[Fact]
	public void LockFreeStackPopsAllPathsNewestFirst()
	{
		LockFreeStack stack = new LockFreeStack();
		Path a = new Path(), b = new Path(), c = new Path();
		stack.Push(a);
		stack.Push(b);
		stack.Push(c);
		// PopAll returns the newest path, chained through next back to the oldest, whose next is
		// null. It also empties the stack, so a second PopAll returns null.
		Path popped = stack.PopAll();
		Assert.Same(c, popped);
		Assert.Same(b, popped.next);
		Assert.Same(a, popped.next.next);
		Assert.Null(a.next);
		Assert.Null(stack.PopAll());
	}

	[Fact]
	public void ObjectsMarkedDontDestroyOnLoadSurviveALevelLoadAndTheRestGo()
	{
		// Kept carries the DontDestroyOnLoad component and its child goes with it. Gone, like the
		// menu's Loadout, is destroyed by loading scene 1, while the menu's tagged object survives
		// with its billing controller.
		Load(0);
		GameObject kept = new GameObject("Kept");
		kept.AddComponent<DontDestroyOnLoad>();
		new GameObject("KeptChild").transform.SetParent(kept.transform);
		new GameObject("Gone");
		Load(1);
		Assert.NotNull(GameObject.Find("Kept"));
		Assert.NotNull(GameObject.Find("KeptChild"));
		Assert.NotNull(GameObject.FindGameObjectWithTag("DontDestroyOnLoad").GetComponent<UnibillController>());
		Assert.Null(GameObject.Find("Gone"));
		Assert.Null(GameObject.Find("Loadout"));
		Assert.Equal("MainScene", Application.loadedLevelName);
	}
}
