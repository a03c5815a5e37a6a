// Unity's part: loads "Loading", runs frames at a fixed step, gives input at set times and prints what
// the scripts do.
using System;
using System.Linq;
using UnityEngine;

static class Program {
	static int tilesSeen;

	static void Main () {
		Scenes.Register();
		// ToArray takes the names first, because assigning into the dictionary while its Keys are
		// being enumerated would throw.
		foreach (string name in Engine.scenes.Keys.ToArray()) {
			Action build = Engine.scenes[name];
			Engine.scenes[name] = () => { Say("scene " + name + " loads"); build(); };
		}
		// A fixed seed makes Random.Range give the same sequence each run, so the same sections
		// come in the same order.
		UnityEngine.Random.seed = 5;
		Application.LoadLevel("Loading");
		Until(() => Time.time >= 0.6f);
		// The mouse input lasts one frame: Engine.Frame clears it at the end. Button3 stands at
		// (-2, 4), which OnScreen puts at pixel (304, 432).
		Input.mousePosition = Scenes.OnScreen(Scenes.buttons[2]);
		Input.mouseButtonDown = 0;
		Frame();
		Say("mouse click on Button3: " + Colour());
		Until(() => Time.time >= 1.5f);
		Input.touches = new[] { new Touch { phase = TouchPhase.Began, position = Scenes.OnScreen(Scenes.buttons[1]) } };
		Frame();
		Say("touch begins on Button2: " + Colour());
		// The 60 s limit ends the wait even if the player never dies.
		Until(() => !Scenes.player.activeSelf || Time.time > 60);

		Vector3 at = Scenes.player.transform.position;
		GameObject piece = Engine.scene.First(g => g.GetComponent<s_PreFabTile>() && Math.Abs(g.transform.position.y - at.y) < 0.5f && Math.Abs(g.transform.position.x - at.x) < 1);
		Say("died on " + piece.name + " (tag " + piece.tag + ") at " + piece.transform.position + "; dead sound playing " + Controller().onDeadSound.isPlaying
			+ ", \"dead\" trigger " + Scenes.player.GetComponent<Animator>().GetBool("dead") + ", flash " + Find("CameraFade").GetComponent<CameraFade>().color);
		Say("dead eye \"player\" " + Find("DeadEye(Clone)").GetComponent<Animator>().GetFloat("player") + ", Settings.playerAlive " + Settings.playerAlive
			+ ", saved LastScore " + PlayerPrefs.GetInt("LastScore") + ", BestScore " + PlayerPrefs.GetInt("BestScore"));
		Until(() => Application.loadedLevelName == "EndGame");
		// A scene built after a frame's Start pass gets its Start and Update only in the next
		// frame, so one more frame runs before the labels are read.
		Frame();
		Say("EndGame labels: best " + Scenes.bestValue.text + ", last " + Scenes.lastValue.text + "; EndMusic removed " + !Engine.scene.Any(g => g.name == "EndMusic"));
		Until(() => Time.time >= 12);

		Application.LoadLevel("MHE");
		Until(() => Time.time >= 12.5f);
		// Lists every active object tagged Music, so more than one shows if an earlier one
		// outlived the load.
		Say(string.Join(", ", GameObject.FindGameObjectsWithTag("Music").Select(g => "Music " + (g.GetComponent<s_MusicPlayer>() ? "with" : "without") + " s_MusicPlayer playing " + g.GetComponent<AudioSource>().isPlaying)));
		// Escape is pressed for the next frame only.
		Input.keysDown.Add(KeyCode.Escape);
		Say("Escape");
		Frame();
		Report();
		Until(() => Application.loadedLevelName == "Menu");
		Frame();
		foreach (Animator animator in Engine.scene.Where(g => g.GetComponent<s_MenuPg>()).Select(g => g.GetComponent<Animator>())) {
			Say(animator.gameObject.name + " Animator: player " + animator.GetFloat("player") + ", active " + animator.GetBool("active"));
		}
	}

	/// <summary>
	/// Always runs at least one frame before done is first tested.
	/// </summary>
	static void Until (Func<bool> done) {
		do Frame(); while (!done());
	}

	// One frame of 0.02 s; prints the score and the music each second, and the tiles that came.
	static void Frame () {
		// The whole second before the step. Report prints only when that whole part rises, for
		// example when Time.time goes from 0.99 to about 1.01.
		int second = (int)Time.time;
		Engine.Frame(0.02f);
		if ((int)Time.time > second) Report();
		// New tiles are assumed to be appended to the scene list, so those past the count of the
		// previous frame are the ones drawn since.
		GameObject[] tiles = Engine.scene.Where(g => g.GetComponent<s_PreFabTile>()).ToArray();
		int seen = tilesSeen;
		tilesSeen = tiles.Length;
		if (tiles.Length <= seen) return;
		GameObject[] added = tiles.Skip(seen).ToArray();
		Say("section drawn: " + added.Length + " tiles, furthest x " + tiles.Max(g => g.transform.position.x) + ", first " + added[0].name + " at " + added[0].transform.position
			+ ", last " + added.Last().name + " at " + added.Last().transform.position);
	}

	static void Report () {
		GameObject music = GameObject.FindGameObjectWithTag("Music");
		// The score and position are printed only while the player exists and is active.
		string score = Scenes.player && Scenes.player.activeSelf ? "score " + Controller().inGameScoreLabel.text + ", player x " + Scenes.player.transform.position.x.ToString("F1") + "; " : "";
		AudioSource source = music ? music.GetComponent<AudioSource>() : null;
		Say(score + (source ? "music " + source.clip.name + (source.loop ? " looped" : "") + (source.isPlaying ? "" : " stopped") + ", volume " + source.volume.ToString("F2") : "no music"));
	}

	static string Colour () {
		// Enumerable.Range(10, 4) gives layers 10 to 13, listing those whose collisions with the
		// player's layer 8 are ignored.
		return "player " + Controller().player + ", layers ignored by 8: " + string.Join(" ", Enumerable.Range(10, 4).Where(l => Physics2D.GetIgnoreLayerCollision(8, l)));
	}

	static s_PgController Controller () { return Scenes.player.GetComponent<s_PgController>(); }
	static GameObject Find (string name) { return Engine.scene.First(g => g.name == name); }
	static void Say (string line) { Console.WriteLine("[" + Time.time.ToString("F2") + "s] " + line); }
}
