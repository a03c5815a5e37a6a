using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// The tests share the engine stand-in's static state.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests {
	public GameTests () {
		Engine.Reset();
		Scenes.Register();
		// Saved prefs go to a fixed temp file, which the death test reads line by line.
		PlayerPrefs.path = Path.Combine(Path.GetTempPath(), "GameTests-PlayerPrefs.txt");
		PlayerPrefs.DeleteAll();
		Settings.playerAlive = 1;
	}

	static void Frames (float seconds) {
		// The frame count is seconds / 0.02 rounded, e.g. 2.1 s gives 105 frames and 0.48 s gives
		// 24.
		for (int i = 0; i < Math.Round(seconds / 0.02f); i++) Engine.Frame(0.02f);
	}

	static void Load (string scene) {
		Application.LoadLevel(scene);
		Frames(0.02f);
	}

	// The run without random sections, after its first frame.
	static GameObject Run () {
		Application.LoadLevel("MHE");
		// Disabled before the first frame, because the generator builds tiles during that frame
		// (15 of them in the level test).
		Scenes.generator.enabled = false;
		Frames(0.02f);
		return Scenes.player;
	}

	/// <summary>
	/// Rows count up from the ground at y -4.5, so the default row 1 puts a tile at y -3.5 and
	/// Place("middleRed", 5, 2) puts it at (5, -2.5).
	/// </summary>
	static GameObject Place (string prefab, float x, float row = 1) {
		GameObject original = (GameObject)typeof(s_LevelGenerator).GetField(prefab + "Tile").GetValue(Scenes.generator);
		return (GameObject)UnityEngine.Object.Instantiate(original, new Vector3(x, -4.5f + row, 0), Quaternion.identity);
	}

	static GameObject Find (string name) { return Engine.scene.First(g => g.name == name); }
	static s_PgController Controller () { return Scenes.player.GetComponent<s_PgController>(); }
	/// <summary>
	/// Layers 10 to 13 are the four colour layers; player n is expected to ignore only layer 9 + n
	/// against its own layer 8.
	/// </summary>
	static int[] IgnoredLayers () { return Enumerable.Range(10, 4).Where(l => Physics2D.GetIgnoreLayerCollision(8, l)).ToArray(); }

	static void Private (string name, params object[] arguments) {
		typeof(s_LevelGenerator).GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(Scenes.generator, arguments);
	}

	static float LastTileX () {
		return (float)typeof(s_LevelGenerator).GetField("lastTileX", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(Scenes.generator);
	}

	[Fact]
	public void LoadingSwitchesToTheRunOnALaterFrame () {
		Load("Loading");
		Assert.Equal("Loading", Application.loadedLevelName);
		Frames(0.02f);
		Assert.Equal("MHE", Application.loadedLevelName);
	}

	[Fact]
	public void MenuCharactersShowTheirPlayer () {
		Load("Menu");
		for (int i = 1; i <= 4; i++) {
			Animator animator = Find("Character" + i).GetComponent<Animator>();
			Assert.True(animator.GetFloat("player") == i && animator.GetBool("active"));
		}
	}

	[Fact]
	public void MusicOutlivesLoadsLoopsAndEscapeLoadsItsScene () {
		Run();
		AudioSource source = Scenes.music.GetComponent<AudioSource>();
		Assert.Equal("start", source.clip.name);
		Frames(2.1f);
		Assert.True(source.clip.name == "loop" && source.loop && source.isPlaying);
		Load("EndGame");
		Assert.True(Scenes.music && source.isPlaying);
		Input.keysDown.Add(KeyCode.Escape);
		// One frame after Escape the music has stopped, and the Menu load follows within 0.4 s
		// with no Music-tagged object left.
		Frames(0.02f);
		Assert.False(source.isPlaying);
		Frames(0.4f);
		Assert.Equal("Menu", Application.loadedLevelName);
		Assert.Empty(GameObject.FindGameObjectsWithTag("Music"));
	}

	[Fact]
	public void MusicFadeOutStopsAtItsFloorAndFadeInAtOne () {
		Run();
		AudioSource source = Scenes.music.GetComponent<AudioSource>();
		Scenes.music.GetComponent<s_MusicPlayer>().StartFadeOut();
		Frames(1);
		Assert.Equal(0.5f, source.volume, 2);
		Frames(1);
		Assert.Equal(0.2f, source.volume);
		Scenes.music.GetComponent<s_MusicPlayer>().StartFadeIn();
		Frames(2);
		Assert.Equal(1f, source.volume);
	}

	[Fact]
	public void ASecondMusicPlayerStopsAndRemovesItself () {
		Run();
		GameObject first = Scenes.music;
		// Loading the run again makes a second music player; the first keeps playing, and the new
		// one stops and removes itself.
		Run();
		Assert.True(first.GetComponent<AudioSource>().isPlaying);
		Assert.False(Scenes.music.GetComponent<AudioSource>().isPlaying);
		Assert.Same(first, Assert.Single(GameObject.FindGameObjectsWithTag("Music")));
	}

	[Fact]
	public void SceneMusicPlaysAndStaysUnlessMusicExists () {
		Load("EndGame");
		AudioSource own = Find("EndMusic").GetComponent<AudioSource>();
		Load("Menu");
		Assert.True(own && own.isPlaying);
		Engine.Reset();
		Run();
		Load("EndGame");
		Assert.DoesNotContain(Engine.scene, g => g.name == "EndMusic");
	}

	[Fact]
	public void LevelBuildsOneSectionAFrameAndKeepsElevenTilesAhead () {
		Load("MHE");
		Assert.Equal(15, Engine.scene.Count(g => g.GetComponent<s_PreFabTile>()));
		Assert.Contains(LastTileX(), new[] { 14f, 17f });
		// With its collider off the player meets no tiles for two seconds, while the generator
		// must keep between 10.8 and 20 units built ahead of it.
		Scenes.player.collider2D.enabled = false;
		Frames(2);
		Assert.InRange(LastTileX() - Scenes.player.transform.position.x, 10.8f, 20);
	}

	[Fact]
	public void CreateTileInstantiatesThePrefabForEachTypeAndColour () {
		Run();
		foreach (FieldInfo field in typeof(s_LevelGenerator).GetFields().Where(f => f.Name.EndsWith("Tile"))) {
			s_PreFabTile tile = ((GameObject)field.GetValue(Scenes.generator)).GetComponent<s_PreFabTile>();
			Private("CreateTile", new Vector3(), tile.type, tile.color);
			Assert.Equal(field.Name + "(Clone)", Engine.scene.Last().name);
		}
		int count = Engine.scene.Count;
		Private("CreateTile", new Vector3(), 6, 0);
		Private("CreateTile", new Vector3(), 0, 5);
		Assert.Equal(count, Engine.scene.Count);
	}

	[Fact]
	public void SectionIsPlacedAfterLastTileXWhichAdvancesByItsWidth () {
		Run();
		// Section1's ground tile lands at x 9 and its topBlue tile three rows up at x 12;
		// lastTileX then reads 14, and Section0 moves it on by 9 to 23.
		Private("CreateTileSection", new Section1());
		Assert.Equal(new Vector3(9, -4.5f, 0), Find("groundTile(Clone)").transform.position);
		Assert.Equal(new Vector3(12, -1.5f, 0), Find("topBlueTile(Clone)").transform.position);
		Assert.Equal(14, LastTileX());
		Private("CreateTileSection", new Section0());
		Assert.Equal(23, LastTileX());
	}

	[Fact]
	public void TileTakesTagAndLayerFromItsColour () {
		Run();
		string[] colours = { "Blue", "Green", "Red", "Yellow" };
		GameObject[] tiles = colours.Select(c => Place("bottom" + c, 20)).ToArray();
		GameObject plain = Place("ground", 21, 0);
		Frames(0.02f);
		for (int i = 0; i < 4; i++) {
			Animator animator = tiles[i].GetComponent<Animator>();
			// Colour index i runs from Blue 0 to Yellow 3: the tag is the lowercase name, the
			// layer is 10 + i, and the animator gets color i and type 2.
			Assert.True(tiles[i].tag == colours[i].ToLower() && tiles[i].layer == 10 + i);
			Assert.True(animator.GetInteger("color") == i && animator.GetFloat("type") == 2);
		}
		Assert.True(plain.tag == "ground" && plain.layer == 0);
	}

	[Fact]
	public void PlayerRunsAndClickOrBeganTouchOnAButtonSwitchesColour () {
		GameObject player = Run();
		Frames(0.48f);
		Assert.Equal(5, player.transform.position.x, 1);
		// A click on the fourth button makes the player 4, which ignores layer 13 only.
		Input.mousePosition = Scenes.OnScreen(Scenes.buttons[3]);
		Input.mouseButtonDown = 0;
		Frames(0.02f);
		Assert.Equal(4, Controller().player);
		Assert.Equal(new[] { 13 }, IgnoredLayers());
		Input.touches = new[] { new Touch { phase = TouchPhase.Began, position = Scenes.OnScreen(Scenes.buttons[1]) } };
		Frames(0.02f);
		// Only a Began touch counts: the Moved touch on button 2 leaves the player at 2, set by
		// button 1.
		Input.touches = new[] { new Touch { phase = TouchPhase.Moved, position = Scenes.OnScreen(Scenes.buttons[2]) } };
		Frames(0.02f);
		Assert.Equal(2, Controller().player);
		Assert.Equal(new[] { 11 }, IgnoredLayers());
	}

	[Fact]
	public void StartIgnoresOnlyThePlayersColourLayer () {
		Physics2D.IgnoreLayerCollision(8, 12, true);
		Run();
		Assert.Equal(new[] { 10 }, IgnoredLayers());
	}

	[Fact]
	public void ScoreCountsOnePointASecond () {
		Run();
		Frames(3.1f);
		Assert.Equal("3", Controller().inGameScoreLabel.text);
	}

	[Fact]
	public void PieceOfThePlayersColourLetsItThroughAndAFrontalHitOnAnotherKills () {
		GameObject player = Run();
		Place("bottomBlue", 2);
		Place("bottomRed", 5);
		GameObject above = Place("middleRed", 5, 2);
		above.collider2D.enabled = false;
		// By 0.3 s the player has passed the blue piece of its own colour; by 0.5 s it has hit the
		// red one at x 5 front on.
		Frames(0.3f);
		Assert.True(player.activeSelf);
		Frames(0.2f);
		Assert.False(player.activeSelf);
		// Death plays its sound, sets the dead flag, fades the camera to white, clears
		// playerAlive, spawns DeadEye for player 1 and writes both scores.
		Assert.True(Controller().onDeadSound.isPlaying && above.collider2D.enabled && player.GetComponent<Animator>().GetBool("dead"));
		Assert.Equal(Color.white, Find("CameraFade").GetComponent<CameraFade>().color);
		Assert.Equal(0, Settings.playerAlive);
		Assert.Equal(1, Find("DeadEye(Clone)").GetComponent<Animator>().GetFloat("player"));
		Assert.Equal(new[] { "LastScore=0", "BestScore=0" }, File.ReadAllLines(PlayerPrefs.path));
		Frames(1);
		Assert.True(Scenes.music.GetComponent<AudioSource>().volume < 0.6f);
		Assert.Equal("MHE", Application.loadedLevelName);
		Frames(0.8f);
		Assert.Equal("EndGame", Application.loadedLevelName);
	}

	[Fact]
	public void LandingOnTopOfAnotherColourDoesNotKill () {
		GameObject player = Run();
		Place("bottomRed", 1);
		// Set just above the red tile and falling at 10 units a second, the player lands on its
		// top, which is not a frontal hit.
		player.transform.position = new Vector3(0.5f, -2.05f, 0);
		player.rigidbody2D.velocity = new Vector2(0, -10);
		Frames(0.3f);
		Assert.True(player.activeSelf);
	}

	[Fact]
	public void BestScoreKeepsTheHigherScore () {
		PlayerPrefs.SetInt("BestScore", 50);
		Run();
		Place("bottomRed", 2);
		Frames(0.3f);
		Assert.Equal(50, PlayerPrefs.GetInt("BestScore"));
	}

	[Fact]
	public void EndGameShowsSavedScores () {
		PlayerPrefs.SetInt("BestScore", 7);
		PlayerPrefs.SetInt("LastScore", 3);
		Load("EndGame");
		Assert.Equal("7", Scenes.bestValue.text);
		Assert.Equal("3", Scenes.lastValue.text);
	}
}
