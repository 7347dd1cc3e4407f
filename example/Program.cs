// The editor's and player's part: builds the "game" and "win" scenes as their scene files would
// set them, with blank placeholders for art and sound, and runs their frames with typed clicks.
using System;
using UnityEngine;

public static class Program {

	static void Main (string[] args)
	{
		// Two arguments set the screen size in pixels, such as 1920 1080. Any other count keeps
		// 960x540, and int.Parse throws on anything but whole numbers.
		if(args.Length == 2)
		{
			Screen.width = int.Parse(args[0]);
			Screen.height = int.Parse(args[1]);
		}
		Register();
		Engine.Load("game");
		// This frame runs each script's Start and first Update before the scene is printed.
		Engine.Frame();
		Show();
		string line;
		// Each line is either "click x y", in pixels from the bottom left, or "wait seconds". Any
		// other line just reprints the scene, and the end of input ends the program.
		while((line = Console.ReadLine()) != null)
		{
			string[] words = line.Split(' ');
			if(words.Length == 3 && words[0] == "click")
			{
				// One frame with the click, then one more, so that what it started shows.
				Engine.Click(float.Parse(words[1]), float.Parse(words[2]));
				Engine.Frame();
			}
			else if(words.Length == 2 && words[0] == "wait")
			{
				// Frames run while the counter is below seconds / 0.02, so "wait 0.05" runs 3
				// frames.
				Engine.Run(float.Parse(words[1]));
			}
			Show();
		}
	}

	public static void Register ()
	{
		// Engine.Load finds the builders under these names, both at start and when a frame ends
		// after Application.LoadLevel.
		Engine.scenes["game"] = Game;
		Engine.scenes["win"] = Win;
	}

	static void Game ()
	{
		Common();
		GameObject girl = new GameObject("girl");
		BimboVoiceModulator voice = girl.AddComponent<BimboVoiceModulator>();
		voice.source = girl.AddComponent<AudioSource>();
		voice.bakaBites = new AudioClip[] { new AudioClip { name = "baka1", length = 0.6f }, new AudioClip { name = "baka2", length = 0.8f }, new AudioClip { name = "baka3", length = 1f } };
		voice.allowSoundFinish = true;
		NoticeMeSenpai senpai = girl.AddComponent<NoticeMeSenpai>();
		senpai.bimboBaka = voice;
		senpai.pointIncrease = 5;
		senpai.currScoreText = Text("sugoi points", 0.02f, 0.98f);
		senpai.highestScoreText = Text("highest sugoi", 0.02f, 0.92f);
		// The ignore button's centre is pixel (696, 108), and it spans 615 to 777 across and 67.5
		// to 148.5 up. The notice button is centred on pixel 264.
		senpai.noticeButton = Button("notice", -4);
		senpai.ignoreButton = Button("ignore", 4);
		// A prefab: kept out of the scene, copied on each scoring click.
		GUIText label = Text("points label", 0.5f, 0.5f);
		ScoreText scoreText = label.gameObject.AddComponent<ScoreText>();
		scoreText.textBox = label;
		scoreText.scrollSpeed = 0.2f;
		// Left in Engine.objects, the template's ScoreText would run every frame and Show would
		// print it. Each Instantiate copy is added back to the list.
		Engine.objects.Remove(label.gameObject);
		senpai.pointsTextPrefab = label.gameObject;
	}

	static void Win ()
	{
		Common();
		GUIText score = Text("score", 0.5f, 0.6f);
		score.gameObject.AddComponent<DisplayScore>().scoreText = score;
		Button("play again", 0);
	}

	// The camera (orthographic size 5) looks along z; at 960x540 one world unit is 54 pixels.
	static void Common ()
	{
		// At z -10 the ray origin lies in front of the objects at z 0, and Raycast only weighs
		// objects whose z is at least the origin's.
		new GameObject("camera").AddComponent<Camera>().transform.position = new Vector3(0, 0, -10);
		new GameObject("background").AddComponent<PlaneScaler>();
		GameObject hearts = new GameObject("hearts");
		hearts.transform.position = new Vector3(0, 2, 0);
		HeartsAnimator animator = hearts.AddComponent<HeartsAnimator>();
		animator.frames = new Texture2D[] { new Texture2D { name = "heart0" }, new Texture2D { name = "heart1" }, new Texture2D { name = "heart2" } };
		animator.frameRate = 4;
		hearts.AddComponent<Renderer>().material.mainTexture = animator.frames[0];
	}

	static GUIText Text (string name, float x, float y)
	{
		GUIText text = new GameObject(name).AddComponent<GUIText>();
		text.transform.position = new Vector3(x, y, 0);
		text.fontSize = 24;
		return text;
	}

	static GameObject Button (string name, float x)
	{
		GameObject button = new GameObject(name);
		button.AddComponent<Collider>();
		button.transform.position = new Vector3(x, -3, 0);
		button.transform.localScale = new Vector3(3, 1.5f, 1);
		return button;
	}

	static void Show ()
	{
		foreach(GameObject o in Engine.objects)
		{
			if(!o.activeSelf) continue;
			string line = $"{o.name} at ({o.transform.position.x:0.##}, {o.transform.position.y:0.##})";
			GUIText text = o.GetComponent<GUIText>();
			// Newlines become " / " so each object fits on one line. Null text prints as empty
			// quotes.
			if(text != null) line += " \"" + text.text?.Replace("\n", " / ") + "\" size " + text.fontSize;
			if(o.renderer != null) line += " texture " + o.renderer.material.mainTexture.name;
			AudioSource source = o.GetComponent<AudioSource>();
			if(source != null && source.isPlaying) line += $" playing {source.clip.name} at pitch {source.pitch:0.00}";
			Console.WriteLine(line);
		}
		Console.WriteLine();
	}
}
