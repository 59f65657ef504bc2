/*
 * Drives the game only through Program.Step, so each test is a series of typed lines checked
 * against the status line or the scene. All state is static (Scene, Input, Time and Program's
 * fields), which is why tests run one at a time. Time is never reset, so it keeps growing from
 * test to test. Each instance reloads level 0 before its test runs.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Program;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test types its input into the start's scene 0, loaded anew.
public class JobTests {
	/// <summary>
	/// Main does not run under the test runner, so Build is registered here as level 0.
	/// </summary>
	static JobTests () => Application.levels.Add(Build);

	public JobTests ()
	{
		Application.LoadLevel(0);
		// The first empty frame ends by destroying the old root objects and running Build; the
		// second wakes and starts the new ones.
		Lines("", "");
	}

	/// <summary>
	/// Only the status of the last line is returned.
	/// </summary>
	static string Lines (params string[] lines) => lines.Aggregate("", (_, line) => Step(line));
	static GameObject Pipe (float x, float y) => (GameObject)UnityEngine.Object.Instantiate(manager.GetComponent<GameManagerScript>().Prefabs[0], new Vector3(x, y), Quaternion.identity);

	[Fact]
	public void PlayShowsTheGameAndHoverTints ()
	{
		Material button = menu.GetComponent<Renderer>().material;
		Lines("0,2");
		Assert.Equal(new Color(87 / 255f, 73 / 255f, 1, 1), button.color);
		Lines("0,50");
		Assert.Equal(new Color(1, 1, 1, 1), button.color);
		Assert.Contains("menu=False player=True", Lines("0,2 Mouse0"));
		Assert.True(On(manager) && On(score.gameObject));
	}

	[Fact]
	public void AJumpSetsTheSpeedAndTheTrailGoesBackAfterAWhile ()
	{
		Lines("Return", "Space");
		Rigidbody2D body = player.GetComponent<Rigidbody2D>();
		Transform trail = player.GetComponent<PlayerMovementScript>().fireEffect.transform;
		Assert.Equal(5, body.velocity.y);
		Lines("17");
		Assert.True(body.velocity.y < 5);
		Assert.Equal(body.velocity.y, player.GetComponent<Animator>().GetFloat("vSpeed"));
		Assert.Equal(new Vector3(-1.3f, -0.03f), trail.localPosition);
		Lines("1");
		Assert.Equal(new Vector3(-1.05f, 0.06f), trail.localPosition);
	}

	[Fact]
	public void AScorerCountsOnce ()
	{
		Lines("Return");
		Pipe(-2, player.transform.position.y);
		Assert.Contains("score=1/1", Lines("3"));
		Assert.DoesNotContain(Scene.objects, o => o.tag == "Scorer" && On(o));
	}

	[Fact]
	public void PipesComeInWavesUntilTheManagerIsOffForGood ()
	{
		GameManagerScript game = manager.GetComponent<GameManagerScript>();
		game.pipeCount = 2;
		game.startWait = game.spawnWait = 0.5f;
		game.waveWait = 1;
		// In each step below, the text before the last two characters is a frame count and the
		// last character is the expected pipe count, e.g. "30 0" runs 30 frames and expects
		// pipes=0.
		manager.SetActive(true);
		// Start a frame later; then 0.5 s, a pipe, 0.5 s, a pipe, 0.5 + 1 s, a pipe.
		foreach (string step in new[] { "30 0", "1 1", "29 1", "1 2", "89 2", "1 3" })
			Assert.Contains("pipes=" + step[^1], Lines(step[..^2]));
		Assert.All(Pipes, p => Assert.InRange(p.transform.position.y, -1.5, 1.5));
		Assert.Contains(Pipes, p => p.transform.position.x == 8);
		manager.SetActive(false);
		Lines("100");
		manager.SetActive(true);
		Assert.Contains("pipes=3", Lines("100"));
	}

	[Fact]
	public void APipeOnTheGroundMovesOnAndGoesAtTheEdge ()
	{
		GameObject pipe = Pipe(-8, -5);
		Lines("1");
		Assert.Contains(pipe, Scene.objects);
		// -8.05 is 3 units per second times one 1/60 s frame to the left of -8. Within 30 more
		// frames x passes -9, where its 1-wide box starts to overlap the LeftEdge box centred at
		// -10.
		Assert.Equal(-8.05, pipe.transform.position.x, 4);
		Lines("30");
		Assert.DoesNotContain(pipe, Scene.objects);
	}

	[Fact]
	public void TouchingTheGroundBreaksThePlayer ()
	{
		System.IO.StringWriter sounds = new();
		System.Console.SetOut(sounds);
		Assert.Contains("player=False retry=True", Lines("Return", "60"));
		Assert.Equal(16, Scene.objects.Count(o => o.name == "Piece(Clone)" && o.GetComponent<Rigidbody2D>().velocity.x != 0));
		Assert.Contains("sound: splat\nsound: smack\nsound: explosion", sounds.ToString());
		Assert.False(On(manager) || On(score.gameObject));
	}

	[Fact]
	public void TheResultSaysPipeForOneOnly ()
	{
		Assert.Contains("You survived 0 pipes!", Lines("Return", "60"));
		player.GetComponent<PlayerMovementScript>().score = 1;
		Assert.Contains("You survived 1 pipe!", Lines("1"));
	}

	[Fact]
	public void RetryStartsAgainFromTheMenu ()
	{
		Assert.Contains("menu=True", Lines("Return", "60", "Return", "1"));
		Assert.Contains("score=0/", Lines("Return", "1"));
	}

	[Fact]
	public void OneMusicOutlivesTheReload ()
	{
		Application.LoadLevel(0);
		Lines("2");
		Assert.Single(Scene.objects, o => On(o) && o.GetComponent<DontdestroyonLoad>() != null);
	}

	[Fact]
	public void F1TogglesTheTopHat ()
	{
		Assert.Contains("hat=True", Lines("Return", "F1"));
		Assert.Contains("hat=False", Lines("F1"));
	}

	[Fact]
	public void TheBackgroundOffsetWraps ()
	{
		background.GetComponent<ScrollScript>().speed = 7;
		Lines("9");
		// Time.time is large by now, so only a wrapped offset can equal time × 7 mod 1.
		Assert.Equal(Time.time * 7 % 1, background.GetComponent<Renderer>().material.mainTextureOffset.x);
	}
}
