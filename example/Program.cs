// The start, the host's part: builds scene 0 in code and runs frames from typed input.
using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// Static fields give Step and the tests the scene's key objects; Build reassigns them on every
/// build, so after a reload they refer to the new objects.
/// </summary>
public static class Program {
	public static GameObject menu, player, retry, manager, hat, background;
	public static GUIText score, shadow;
	public static TextMesh survived;

	public static void Main ()
	{
		// Registering Build as level 0 lets LoadLevel(0) rebuild the scene; the direct call builds
		// it the first time. Each input line then gets one status line until input ends.
		Application.levels.Add(Build);
		Build();
		for (string line; (line = Console.ReadLine()) != null;) Console.WriteLine(Step(line));
	}

	// A number N runs N frames; else one frame with these keys and the mouse at x,y.
	public static string Step (string line)
	{
		// An integer line runs that many frames with no input; otherwise it runs one frame, where
		// a word with one comma moves the mouse ("0,2 Mouse0" clicks at x 0, y 2) and any other
		// word must name a KeyCode. The mouse stays put for later lines; keys last one frame.
		if (!int.TryParse(line, out int frames)) {
			frames = 1;
			foreach (string word in line.Split(' ', StringSplitOptions.RemoveEmptyEntries)) {
				string[] xy = word.Split(',');
				if (xy.Length == 2) Input.mousePosition = new Vector3(float.Parse(xy[0]), float.Parse(xy[1]));
				else Input.keysDown.Add(Enum.Parse<KeyCode>(word));
			}
		}
		for (int i = 0; i < frames; i++) Scene.Frame();
		return $"t={Time.time:0.00} menu={On(menu)} player={On(player)} retry={On(retry)} score={score.text}/{shadow.text}"
			+ $" y={(On(player) ? player.transform.position.y.ToString("0.00") : "-")} pipes={Pipes.Length}"
			+ $" survived=\"{survived.text}\" hat={On(hat)} offset={background.GetComponent<Renderer>().material.mainTextureOffset.x:0.00}";
	}

	public static bool On (GameObject o) => o.activeInHierarchy;
	/// <summary>
	/// Templates sit under the inactive Prefabs object, so only spawned clones count.
	/// </summary>
	public static GameObject[] Pipes => Scene.objects.Where(o => On(o) && o.GetComponent<PipeMainScript>() != null).ToArray();

	/// <summary>
	/// A positive width adds a box collider, width by height, centred on the object, e.g. Ground is
	/// 40 by 1 around y -5; width 0 gives none.
	/// </summary>
	static GameObject Make (string name, GameObject parent = null, float x = 0, float y = 0, float width = 0, float height = 0)
	{
		GameObject o = new GameObject(name);
		o.transform.parent = parent?.transform;
		o.transform.localPosition = new Vector3(x, y);
		if (width > 0) o.AddComponent<Collider2D>().size = new Vector2(width, height);
		return o;
	}

	static AudioClip Clip (string name) => new AudioClip { name = name };

	static void Obstacle (GameObject o)
	{
		o.AddComponent<AudioSource>();
		KillPlayerScript kill = o.AddComponent<KillPlayerScript>();
		kill.splat = Clip("splat");
		kill.smack = Clip("smack");
	}

	// Sounds and art are blank placeholders.
	public static void Build ()
	{
		GameObject music = Make("Music");
		music.AddComponent<AudioSource>();
		music.AddComponent<DontdestroyonLoad>();
		background = Make("Background");
		background.AddComponent<Renderer>();
		background.AddComponent<ScrollScript>().speed = 0.1f;

		GameObject prefabs = Make("Prefabs");
		// Inactive, so the templates below take no part in collisions or scripts; Instantiate
		// makes active root-level copies.
		prefabs.SetActive(false);
		GameObject piece = Make("Piece", prefabs);
		piece.AddComponent<Rigidbody2D>();
		piece.AddComponent<GibScript>();
		GameObject explosion = Make("Explosion", prefabs);
		explosion.AddComponent<AudioSource>();
		explosion.AddComponent<ExplosionScript>().explosions = new() { Clip("explosion1"), Clip("explosion2") };
		manager = Make("Manager");
		manager.SetActive(false);
		GameManagerScript game = manager.AddComponent<GameManagerScript>();
		game.Prefabs = new();
		game.spawnValues = new Vector2(8, 1.5f);
		game.pipeCount = 3;
		game.startWait = 1;
		game.spawnWait = game.waveWait = 2;
		// Two pipe prefabs with gaps 4 and 5. Each wall is 4 tall with its centre 2 + gap/2 from
		// the pipe, so its inner edge is gap/2 away: for gap 4 the walls span 2 to 6 and -6 to -2,
		// and the Scorer box, 0.5 wide and gap tall, fills the opening.
		for (int gap = 4; gap < 6; gap++) {
			GameObject pipe = Make("Pipe", prefabs, 0, 0, 1, 1);
			pipe.AddComponent<PipeMainScript>().speed = 3;
			pipe.AddComponent<DestroyObjectOnTouchScript>();
			Obstacle(Make("Top", pipe, 0, 2 + gap / 2f, 1, 4));
			Obstacle(Make("Bottom", pipe, 0, -2 - gap / 2f, 1, 4));
			Make("Scorer", pipe, 0, 0, 0.5f, gap).tag = "Scorer";
			game.Prefabs.Add(pipe);
		}

		GameObject scoreText = Make("Score");
		scoreText.SetActive(false);
		score = scoreText.AddComponent<GUIText>();
		GameObject scoreShadow = Make("ScoreShadow", scoreText);
		shadow = scoreShadow.AddComponent<GUIText>();
		scoreShadow.AddComponent<ScoreShadowScript>().scoreText = score;

		// Retry has the same 4 by 1 box at (0, 2) as Menu, the area the mouse must be in to hover
		// or click; it starts off.
		retry = Make("Retry", null, 0, 2, 4, 1);
		retry.SetActive(false);
		retry.AddComponent<Renderer>();
		retry.AddComponent<RetryButtonScript>();
		GameObject result = Make("Result", retry, 0, -1);
		survived = result.AddComponent<TextMesh>();

		player = Make("Player", null, -2, 0, 1, 1);
		player.tag = "Player";
		player.SetActive(false);
		result.AddComponent<SurvivedWavesScript>().scoreObj = player;
		player.AddComponent<Rigidbody2D>();
		player.AddComponent<Animator>();
		player.AddComponent<AudioSource>();
		PlayerMovementScript move = player.AddComponent<PlayerMovementScript>();
		move.jumpForce = 5;
		move.scoreText = score;
		move.fireEffect = Make("FireTrail", player, -1.05f, 0.06f);
		move.fireEffect.transform.localScale = new Vector2(2, 2);
		move.burst = Clip("burst");
		move.bell = Clip("bell");
		move.explosion = explosion;
		// One Piece prefab serves for every gib and blood object.
		move.head = move.chest = move.leg = move.tail = move.rocketGib = move.rocketGibBig = piece;
		move.blood = move.blood2 = move.blood3 = move.blood4 = piece;
		move.headPos = Make("HeadPos", player, 0, 0.3f).transform;
		move.chestPos = Make("ChestPos", player).transform;
		move.legPos = Make("LegPos", player, 0, -0.3f).transform;
		move.tailPos = Make("TailPos", player, -0.3f).transform;
		move.rocketPos = Make("RocketPos", player, -0.6f).transform;
		move.manager = manager;
		move.retry = retry;
		hat = Make("TopHat", player, 0, 0.6f);
		hat.SetActive(false);
		player.AddComponent<HatScript>().topHat = hat;

		menu = Make("Menu", null, 0, 2, 4, 1);
		menu.AddComponent<Renderer>();
		PlayButtonScript play = menu.AddComponent<PlayButtonScript>();
		play.manager = manager;
		play.player = player;
		play.menu = menu;
		play.score = scoreText;

		// A tall box at x -10, left of where pipes travel, tagged Destroy; the Ground gets the
		// same kill script as the pipe walls.
		Make("LeftEdge", null, -10, 0, 1, 40).tag = "Destroy";
		Obstacle(Make("Ground", null, 0, -5, 40, 1));
	}
}
