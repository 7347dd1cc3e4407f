/*
 * Runs the example's game and win scenes through the Engine frame loop and checks scoring, saved
 * preferences, clip choice, font size, the hearts animation and the background scale. Each test
 * starts with Open, which sets a 16:9 screen, seeds the best and running scores, registers and
 * loads a scene, and runs one frame. The helpers then look objects up by name in Engine.objects.
 * All tests share the static Engine and PlayerPrefs state, so parallel runs are off, and a
 * temporary file holds the preferences.
 */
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

	static GameTests () { PlayerPrefs.file = Path.GetTempFileName(); }

	static void Open (string scene, int best = 0, int current = 0, int height = 540)
	{
		// The division is in integers, so a height of 540 gives 960 and 1080 gives 1920; the pixel
		// constants stay valid, or double.
		Screen.width = height * 16 / 9;
		Screen.height = height;
		PlayerPrefs.SetInt(ScoreManager.highSugoiKey, best);
		PlayerPrefs.SetInt(ScoreManager.currSugoiKey, current);
		Program.Register();
		Engine.Load(scene);
		Engine.Frame();
	}

	static GameObject Find (string name) { return Engine.objects.Find(o => o.name == name); }
	static T Get<T> (string name) { return Find(name).GetComponent<T>(); }
	static string Text (string name) { return Get<GUIText>(name).text; }

	[Fact]
	public void IgnoreScoresThenNoticeShowsTheBestAndPlayAgainReturns ()
	{
		Open("game", best: 3);
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		// The click frame scores, but the copied label only joins the next frame's script list, so
		// the extra frame runs its Start.
		Engine.Click(ignoreX, buttonY);
		Engine.Frame();
		Assert.Contains("Please senpai notice me!", output.ToString());
		Assert.True(Get<AudioSource>("girl").isPlaying);
		Assert.Equal("Sugoi Points: 5", Text("sugoi points"));
		Assert.Equal("Highest Sugoi: 3", Text("highest sugoi"));
		Assert.Equal("+5\n5\nBAKA!", Text("points label"));
		Engine.Run(2);
		Assert.NotNull(Find("points label"));
		Engine.Run(1);
		Assert.Null(Find("points label"));

		Engine.Click(noticeX, buttonY);
		Engine.Frame();
		Assert.Contains("YES SENPAI!", output.ToString());
		Assert.Equal("Score\n5", Text("score"));

		// Pixel 480 is world x 0, the play again button's centre.
		Engine.Click(playAgainX, buttonY);
		Engine.Frame();
		Assert.Equal("Sugoi Points: 0", Text("sugoi points"));
		Assert.Equal("Highest Sugoi: 5", Text("highest sugoi"));
	}

	[Fact]
	public void RunningScoreIsSavedEveryTwoSecondsAndResumed ()
	{
		Open("game");
		Engine.Click(ignoreX, buttonY);
		// The 2.1 seconds span the two-second autosave. After LoadLevel, the first frame ends by
		// building the new scene, and the second runs its scripts' Start.
		Engine.Run(2.1f);
		Application.LoadLevel("game");
		Engine.Frame();
		Engine.Frame();
		Assert.Equal("Sugoi Points: 5", Text("sugoi points"));
	}

	[Fact]
	public void ClickDuringAClipScoresOnlyWithoutAllowSoundFinish ()
	{
		Open("game");
		Engine.Click(ignoreX, buttonY);
		// Each Click is one 0.02 s frame, so the second click lands while the first clip is still
		// playing.
		Engine.Click(ignoreX, buttonY);
		Assert.Equal(5, Get<NoticeMeSenpai>("girl").sugoiPoints);
		Get<BimboVoiceModulator>("girl").allowSoundFinish = false;
		Engine.Click(ignoreX, buttonY);
		Assert.Equal(10, Get<NoticeMeSenpai>("girl").sugoiPoints);
	}

	[Fact]
	public void EveryClipPlaysOnceACycleAtAPitchInRange ()
	{
		Open("game");
		BimboVoiceModulator voice = Get<BimboVoiceModulator>("girl");
		for(int cycle = 0; cycle < 10; cycle++)
		{
			string[] played = new string[3];
			for(int i = 0; i < 3; i++)
			{
				// Three draws in a row must give three different clips, each at a pitch inside the
				// range.
				voice.setBakaClip();
				voice.playAudio();
				played[i] = voice.source.clip.name;
				Assert.InRange(voice.source.pitch, voice.lowPitch, voice.highPitch);
			}
			Assert.Equal(3, played.Distinct().Count());
		}
	}

	[Fact]
	public void NoticeKeepsAHigherBestAndClearsTheRunningScore ()
	{
		Open("game", best: 100, current: 20);
		Get<NoticeMeSenpai>("girl").autoSaveTimer = 0;
		Engine.Click(noticeX, buttonY);
		Engine.Frame();
		Assert.Equal("Score\n100", Text("score"));
		Assert.Equal(0, ScoreManager.getCurrentSugoi());
	}

	[Fact]
	public void CreateSaveSeedsOnlyMissingKeys ()
	{
		string high = ScoreManager.highSugoiKey, current = ScoreManager.currSugoiKey;
		// Fresh keys keep this test away from the keys that Open seeds; the names are set back at
		// the end.
		ScoreManager.highSugoiKey = "unseeded best";
		ScoreManager.currSugoiKey = "unseeded current";
		PlayerPrefs.SetInt(ScoreManager.highSugoiKey, 7);
		ScoreManager.createSave();
		Assert.Equal(7, ScoreManager.getHighestSugoi());
		Assert.True(PlayerPrefs.HasKey(ScoreManager.currSugoiKey));
		ScoreManager.highSugoiKey = high;
		ScoreManager.currSugoiKey = current;
	}

	[Fact]
	public void AClickOnNothingDoesNothing ()
	{
		Open("game");
		// Pixel (480, 400) is world (0, 2.41), above both buttons and inside no collider, so the
		// raycast finds nothing.
		Engine.Click(480, 400);
		Assert.Equal(0, Get<NoticeMeSenpai>("girl").sugoiPoints);
		Open("win");
		Engine.Click(480, 400);
		Engine.Frame();
		Assert.NotNull(Find("score"));
	}

	[Fact]
	public void LabelsUseFontSize38OnScreensTallerThan720 ()
	{
		Open("win", height: 1080);
		Assert.Equal(38, Get<GUIText>("score").fontSize);
		Open("game", height: 1080);
		// Doubled pixels reach the same ignore button on the 1920x1080 screen.
		Engine.Click(ignoreX * 2, buttonY * 2);
		Engine.Frame();
		Assert.Equal(38, Get<GUIText>("points label").fontSize);
	}

	[Fact]
	public void HeartsSwapTextureEveryQuarterSecondAndWrap ()
	{
		Open("game");
		Renderer hearts = Find("hearts").renderer;
		string seen = hearts.material.mainTexture.name;
		// The 60 frames make 1.2 s. A name is added only when it differs from the last one, so the
		// wrap from heart2 to heart0 shows up.
		for(int i = 0; i < 60; i++)
		{
			Engine.Frame();
			if(!seen.EndsWith(hearts.material.mainTexture.name)) seen += " " + hearts.material.mainTexture.name;
		}
		Assert.Equal("heart0 heart1 heart2 heart0 heart1", seen);
	}

	[Fact]
	public void BackgroundFillsTheCameraView ()
	{
		Open("game");
		Vector3 scale = Find("background").transform.localScale;
		Assert.Equal(16f / 9, scale.x, 3);
		Assert.Equal(1f, scale.z, 3);
	}

	[Fact]
	public void VoiceTestModePlaysClipsBackToBack ()
	{
		Open("game");
		Get<BimboVoiceModulator>("girl").testBakaModulation = true;
		// A clip that ends within a frame is replaced in the next one.
		int idle = 0;
		for(int i = 0; i < 150; i++)
		{
			Engine.Frame();
			// idle counts the frames in a row with no clip playing, and a second such frame fails
			// the test.
			idle = Get<AudioSource>("girl").isPlaying ? 0 : idle + 1;
			Assert.True(idle < 2);
		}
	}
}
