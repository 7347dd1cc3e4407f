using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test builds the example's own scenes and runs them through the stand-in's frame loop.
public class GameTests {

	// The example's buttons, in pixels, on its default 960x540 screen.
	const float ignoreX = 696, noticeX = 264, playAgainX = 480, buttonY = 108;

	static GameTests ()
	{
		PlayerPrefs.file = Path.GetTempFileName();
	}

	static void Open (string scene, int best = 0, int current = 0, int height = 540)
	{
		Screen.width = height * 16 / 9;
		Screen.height = height;
		PlayerPrefs.SetInt(ScoreManager.highSugoiKey, best);
		PlayerPrefs.SetInt(ScoreManager.currSugoiKey, current);
		Program.Register();
		Engine.Load(scene);
		Engine.Frame();
	}

	static GameObject Find (string name)
	{
		return Engine.objects.Find(o => o.name == name);
	}

	static T Get<T> (string name)
	{
		return Find(name).GetComponent<T>();
	}

	[Fact]
	public void IgnoreScoresThenNoticeShowsTheBestAndPlayAgainReturns ()
	{
		Open("game", best: 3);
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		Engine.Click(ignoreX, buttonY);
		Engine.Frame();
		Assert.Contains("Please senpai notice me!", output.ToString());
		Assert.True(Get<AudioSource>("girl").isPlaying);
		Assert.Equal("Sugoi Points: 5", Get<GUIText>("sugoi points").text);
		Assert.Equal("Highest Sugoi: 3", Get<GUIText>("highest sugoi").text);
		Assert.Equal("+5\n5\nBAKA!", Get<GUIText>("points label").text);
		Engine.Run(2);
		Assert.NotNull(Find("points label"));
		Engine.Run(1);
		Assert.Null(Find("points label"));

		Engine.Click(noticeX, buttonY);
		Engine.Frame();
		Assert.Contains("YES SENPAI!", output.ToString());
		Assert.Equal("Score\n5", Get<GUIText>("score").text);

		Engine.Click(playAgainX, buttonY);
		Engine.Frame();
		Assert.Equal("Sugoi Points: 0", Get<GUIText>("sugoi points").text);
		Assert.Equal("Highest Sugoi: 5", Get<GUIText>("highest sugoi").text);
	}

	[Fact]
	public void RunningScoreIsSavedEveryTwoSecondsAndResumed ()
	{
		Open("game");
		Engine.Click(ignoreX, buttonY);
		Engine.Run(2.1f);
		Application.LoadLevel("game");
		Engine.Frame();
		Engine.Frame();
		Assert.Equal("Sugoi Points: 5", Get<GUIText>("sugoi points").text);
	}
}
