// Unity's part for the game: the scenes that the editor would make, built in code from the game's
// scripts with the field values that the editor sets. No game rule is written here.
using UnityEngine;

public static class Scenes {
	public static GameObject player, music;
	public static s_LevelGenerator generator;
	public static GameObject[] buttons;
	public static TextMesh bestValue, lastValue;

	public static void Register () {
		Engine.scenes["Loading"] = () => new GameObject("Loader").AddComponent<s_LoadLevelAsync>();
		Engine.scenes["MHE"] = Run;
		Engine.scenes["EndGame"] = EndGame;
		Engine.scenes["Menu"] = Menu;
	}

	static void Run () {
		Camera camera = new GameObject("Main Camera").AddComponent<Camera>();
		camera.transform.position = new Vector3(0, 0, -10);

		// The runner's row is one tile above the ground row, which s_LevelGenerator puts at -4.5.
		player = new GameObject("Player") { layer = 8 };
		player.transform.position = new Vector3(0, -3.5f, 0);
		player.AddComponent<Animator>();
		player.AddComponent<Rigidbody2D>();
		player.AddComponent<BoxCollider2D>();
		player.AddComponent<Renderer>();
		s_PgController controller = player.AddComponent<s_PgController>();
		controller.onChangeSound = Sound(player, "change", 0.2f);
		controller.onJumpSound = Sound(player, "jump", 0.2f);
		controller.onDeadSound = Sound(player, "dead", 0.5f);
		controller.inGameScoreLabel = new GameObject("Score").AddComponent<TextMesh>();
		controller._camera = camera;
		controller.deadEye = Engine.Prefab("DeadEye");
		controller.deadEye.AddComponent<Animator>();
		controller.deadEye.AddComponent<s_DeadEye>();

		generator = new GameObject("LevelGenerator").AddComponent<s_LevelGenerator>();
		generator.player = player;
		string[] plain = { "fallSx", "fallDx", "ground", "underground", "wallBottom", "wallMiddle", "wallTop", "obstacleSx", "obstacleMiddel", "obstacleDx" };
		for (int type = 0; type < plain.Length; type++) TilePrefab(plain[type], type, 4);
		string[] colours = { "Blue", "Green", "Red", "Yellow" };
		string[] kinds = { "ground{0}Sx", "ground{0}Dx", "bottom{0}", "middle{0}", "top{0}", "ground{0}Middle" };
		for (int color = 0; color < colours.Length; color++) {
			for (int type = 0; type < kinds.Length; type++) TilePrefab(string.Format(kinds[type], colours[color]), type, color);
		}

		// Colour buttons at the top of the camera's view, above every tile.
		buttons = new GameObject[4];
		for (int i = 0; i < 4; i++) {
			buttons[i] = new GameObject("Button" + (i + 1)) { tag = "touchBotton" };
			buttons[i].transform.position = new Vector3(2 * i - 6, 4, 0);
			buttons[i].AddComponent<BoxCollider2D>();
			buttons[i].AddComponent<s_alertEye>().player = i + 1;
		}

		music = new GameObject("Music") { tag = "Music" };
		music.AddComponent<AudioSource>().clip = new AudioClip { name = "start", length = 2 };
		s_MusicPlayer musicPlayer = music.AddComponent<s_MusicPlayer>();
		musicPlayer.toLoop = new AudioClip { name = "loop", length = 8 };
		musicPlayer.sceneName = "Menu";
	}

	// Each prefab carries the type and colour that its field's name gives; plain pieces have a tag of their own.
	static void TilePrefab (string name, int type, int color) {
		GameObject tile = Engine.Prefab(name + "Tile");
		if (color == 4) tile.tag = "ground";
		tile.AddComponent<Animator>();
		tile.AddComponent<BoxCollider2D>();
		s_PreFabTile script = tile.AddComponent<s_PreFabTile>();
		script.type = type;
		script.color = color;
		typeof(s_LevelGenerator).GetField(tile.name).SetValue(generator, tile);
	}

	static AudioSource Sound (GameObject owner, string name, float length) {
		AudioSource source = owner.AddComponent<AudioSource>();
		source.clip = new AudioClip { name = name, length = length };
		return source;
	}

	// The pixel on the 800 x 480 screen at which the camera of "MHE" shows the object.
	public static Vector3 OnScreen (GameObject target) {
		return new Vector3(400 + 48 * target.transform.position.x, 240 + 48 * target.transform.position.y, 0);
	}

	static void EndGame () {
		s_SetScores scores = new GameObject("Scores").AddComponent<s_SetScores>();
		scores.BestValue = new GameObject("BestValue");
		bestValue = scores.BestValue.AddComponent<TextMesh>();
		scores.LastValue = new GameObject("LastValue");
		lastValue = scores.LastValue.AddComponent<TextMesh>();
		GameObject source = new GameObject("EndMusic");
		source.AddComponent<AudioSource>().clip = new AudioClip { name = "end", length = 3 };
		source.AddComponent<s_StopMusic>();
	}

	static void Menu () {
		for (int i = 1; i <= 4; i++) {
			GameObject character = new GameObject("Character" + i);
			character.AddComponent<Animator>();
			character.AddComponent<s_MenuPg>().player = i;
		}
	}
}
