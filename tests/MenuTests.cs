using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using SecPlayerPrefs;
using Xunit;

public class MenuTests : Game
{
	[Fact]
	public void StartMakesThePersistentObjectReadiesBillingAndGivesFirstPlayCreditsOnce()
	{
		Load(0);
		GameObject persistent = GameObject.FindGameObjectWithTag("DontDestroyOnLoad");
		Assert.NotNull(persistent.GetComponent<AdController>());
		Assert.NotNull(persistent.GetComponent<UnibillController>());
		Assert.Contains("billing:INIT_SUCCESS", Find<Text>("Log").text);
		Assert.Equal("300", Text("credits"));
		Assert.Equal("300", Text("creditsMain"));
		AudioSource[] sources = Find<AudioController>("Menu").GetComponents<AudioSource>();
		Assert.True(sources[0].isPlaying);
		Assert.NotNull(sources[0].clip);
		Find<Button>("TwitterButton").onClick.Invoke();
		Assert.True(sources[2].isPlaying);

		Load(1);
		Load(0);
		Assert.Equal("300", Text("credits"));
		Assert.Single(GameObject.FindGameObjectsWithTag("DontDestroyOnLoad"));
	}
}
