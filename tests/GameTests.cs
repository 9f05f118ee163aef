/*
 * Drives the example host line by line, as standard input would, and checks the scripts through
 * their fields, the objects the host keeps and the lines logged to Debug.lines. Each test starts
 * with Host.Load, directly or through StartRound, since Load clears the scene, the log, the
 * touches and any pending level request. Load does not reset the frame counter, so Time.time keeps
 * rising from test to test. The helpers below build the common input runs: a round ready to throw,
 * one throw, and all cans knocked down.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The scripts share static fields: one test at a time, each on a scene loaded anew.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
	/// <summary>
	/// A line the host cannot read only prints a message, so it does not fail the test by itself.
	/// </summary>
	static void Do(params string[] lines)
	{
		foreach (string line in lines)
		{
			Host.Run(line);
		}
	}

	/// <summary>
	/// Only exact matches count; lines that carry a position need StartsWith instead.
	/// </summary>
	static int Count(string line)
	{
		return Debug.lines.Count(l => l == line);
	}

	/// <summary>
	/// 100 frames is about 3.3 s. The first test shows the cans are still kinematic at 50 frames
	/// and in place by 100.
	/// </summary>
	static void StartRound()
	{
		Host.Load();
		Do("marker", "frames 100");
	}

	static void Throw()
	{
		// Two frames follow the lift: the first sees the touch as Ended, and the second runs with
		// no touch at all.
		Do("touch 100 100", "frames 1", "lift", "frames 2");
	}

	static void KnockAllDown()
	{
		// The edge test shows that a can at the origin counts as down. The frame after the last
		// move lets the scripts see all six.
		for (int i = 0; i < 6; i++)
		{
			Do("can " + i + " 0 0 0");
		}
		Do("frames 1");
	}

	static void AssertLayout(int order)
	{
		for (int i = 0; i < 6; i++)
		{
			Vector3 at = Host.Root._cans[i].transform.position;
			// Only x and y are checked here, to within 0.001; the first test checks z separately.
			Assert.Equal(Host.Root._positions[order, i].x, at.x, 0.001);
			Assert.Equal(Host.Root._positions[order, i].y, at.y, 0.001);
		}
	}

	[Fact]
	public void FirstSightingSlidesSixCansInAndReadiesTheFireButton()
	{
		Host.Load();
		Do("marker", "frames 50");
		Assert.True(Host.Root._cans[0].rigidbody.isKinematic);
		Do("frames 50");
		AssertLayout(0);
		Assert.All(Host.Root._cans, can => Assert.Equal(0, can.transform.position.z, 0.02));
		Assert.All(Host.Root._cans, can => Assert.False(can.rigidbody.isKinematic));
		Assert.Equal(0, btn_fire._status);
		Assert.True(main._inGame);
		Do("marker", "frames 100");
		// A second sighting adds no cans: the log still holds exactly six spawns.
		Assert.Equal(6, Debug.lines.Count(l => l.StartsWith("dose(Clone): spawned")));
	}

	[Fact]
	public void HoldingChargesByTheCameraMoveAndLiftingThrows()
	{
		StartRound();
		// Moving the camera 1 unit while the touch is held raises the meter to step 1; a 5-unit
		// move stops at step 3.
		Do("touch 100 100", "frames 1", "camera 1 0 0", "frames 2");
		Assert.Equal(1, Host.Meter._status);
		Assert.Equal(1, Count("btn_fire: sound click"));
		Assert.Contains(GUI.drawn, d => d.texture == Host.Meter._texture[1]);
		Do("lift", "frames 2");
		Assert.Equal(1, Count("btn_fire: sound throw"));
		Assert.Equal(1f, Host.Ball.renderer.material.color.a);
		Assert.False(Host.Ball.rigidbody.isKinematic);
		// At step 1 the force is the ball's forward axis times 475. The last-step test sees 850
		// along z.
		Assert.True(Vector3.Distance(Host.Ball.transform.forward * 475f, Host.Ball.rigidbody.force) < 0.001f);
	}

	[Fact]
	public void EachReloadSignsATryAndTheThirdLoses()
	{
		StartRound();
		KnockAllDown();
		// 61 frames is long enough for the win screen to be shown, which the win test places
		// between 58 and 61 frames after the win.
		Do("frames 61", "again", "frames 100");
		Do("camera 1 2 3");
		Throw();
		Do("frames 76");
		Assert.Equal(0.5f, Host.Ball.renderer.material.color.a);
		Assert.Same(Camera.main.transform, Host.Ball.transform.parent);
		// The held ball sits at the camera's position plus (0, -0.4, 1): a camera at (1, 2, 3)
		// puts it at (1, 1.6, 4).
		Assert.True(Vector3.Distance(new Vector3(1f, 1.6f, 4f), Host.Ball.transform.position) < 0.001f);
		Assert.Equal(1, Count("schild: animation w1 queued"));
		Throw();
		Vector3 thrown = Host.Ball.transform.position;
		Do("camera 0 0 0", "frames 1");
		// Once thrown, the ball no longer follows the camera.
		Assert.Equal(thrown, Host.Ball.transform.position);
		Do("frames 75");
		Assert.Equal(1, Count("schild: animation w2 queued"));
		Throw();
		Do("frames 76");
		Assert.Equal(1, Count("root: sound lose"));
		Assert.Equal(1, Count("schild: animation w3 queued"));
		Assert.True(Host.Root._screen_lose.active);
		Assert.Equal(-1, btn_fire._status);
		Assert.Equal(-1, Host.Meter._status);
		Assert.Equal(0, Host.Root._order);
	}

	[Fact]
	public void AllSixDownWinsWithFireworksAndTheWinScreen()
	{
		StartRound();
		KnockAllDown();
		Assert.Equal(1, Count("root: sound win"));
		Assert.Equal(1, Count("bank: animation open"));
		Assert.Equal(1, Host.Root._order);
		// The win screen is still hidden 58 frames after the win and shown by frame 61.
		Do("frames 58");
		Assert.False(Host.Root._screen_win.active);
		Do("frames 3");
		Assert.True(Host.Root._screen_win.active);
		Do("frames 300");
		var fireworks = Debug.lines.Where(l => l.StartsWith("firework(Clone)")).ToList();
		Assert.True(fireworks.Count > 2);
		for (int i = 0; i < fireworks.Count; i++)
		{
			// Successive fireworks alternate between the two spawn points, starting with the left
			// one.
			Assert.Equal(i % 2 == 0 ? "firework(Clone): spawned at (-0.14, 0.12, 0.00)" : "firework(Clone): spawned at (0.12, 0.12, 0.00)", fireworks[i]);
		}
	}

	[Fact]
	public void PlayingAgainStacksNewCansAtTheNextLayout()
	{
		StartRound();
		KnockAllDown();
		Do("frames 61", "again");
		Assert.Equal(6, Count("dose(Clone): destroyed"));
		AssertLayout(1);
		// Playing again clears the reload count and sets the fire button's status to 1.
		Assert.Equal(0, btn_fire._reloadCount);
		Assert.Equal(1, btn_fire._status);
	}

	[Fact]
	public void LosingTheMarkerClearsIt()
	{
		Host.Load();
		Do("marker", "lost");
		Assert.False(main._markerFound);
	}

	[Fact]
	public void EscapeOnAndroidQuits()
	{
		Host.Load();
		// Escape quits only on Android, the platform that Load sets.
		Do("key Escape", "frames 1");
		Assert.True(Application.quitRequested);
	}

	[Fact]
	public void PauseReloadsTheSceneAndTheNextSightingStartsFromLayoutZero()
	{
		StartRound();
		KnockAllDown();
		main before = Host.Root;
		// Pausing requests a level load, which Run serves right after that line. The marker line
		// that follows therefore reaches the new root.
		Do("pause", "marker", "frames 100");
		Assert.NotSame(before, Host.Root);
		AssertLayout(0);
	}

	[Fact]
	public void TouchVariantChargesByTheCameraMoveAndThrowsOnLift()
	{
		Host.Load();
		// A touch at 900, 100 lands on the alternate texture, and a 2-unit camera move along z
		// shows as 2.
		Do("touch 900 100", "frames 1", "camera 0 0 2", "frames 1");
		Assert.Equal("2", GameObject.Find("txt").guiText.text);
		Do("lift", "frames 1");
		Assert.Equal(new Vector3(0f, 0f, 1100f), Host.Ball.rigidbody.force);
		Assert.Same(GameObject.Find("DosenRoot").transform, Host.Ball.transform.parent);
	}

	[Fact]
	public void AThrowInFlightOrBeforeTheCansArriveIsIgnored()
	{
		Host.Load();
		Do("marker", "frames 50");
		Throw();
		// A throw made after 50 frames, before the cans are in place, adds no force.
		Assert.Equal(Vector3.zero, Host.Ball.rigidbody.force);
		Do("frames 50");
		Throw();
		Throw();
		// Of two throws in a row, only the first adds a force; the second comes while the ball is
		// still in flight.
		Assert.Equal(1, Debug.lines.Count(l => l.StartsWith("ball: force")));
	}

	/// <summary>
	/// Each row puts the sixth can first on the last spot where it still stands, then just past it.
	/// The five other cans lie at the origin, so only the sixth decides the win.
	/// </summary>
	[Theory]
	[InlineData("0 0.12 0", "0 0.11 0")]
	[InlineData("0.5 0.2 0", "-0.51 0.2 0")]
	[InlineData("0 0.2 0.19", "0 0.2 0.2")]
	[InlineData("0 0.2 -0.24", "0 0.2 -0.25")]
	public void ACanOnTheEdgeOfTheBenchStandsAndOnePastItIsDown(string edge, string past)
	{
		StartRound();
		for (int i = 0; i < 5; i++)
		{
			Do("can " + i + " 0 0 0");
		}
		Do("can 5 " + edge, "frames 1");
		Assert.False(main._win);
		Do("can 5 " + past, "frames 1");
		Assert.True(main._win);
	}

	[Fact]
	public void TheChargeStopsAtTheLastPowerStep()
	{
		StartRound();
		Do("touch 100 100", "frames 1", "camera 5 0 0", "frames 1");
		Assert.Equal(3, Host.Meter._status);
		Do("lift", "frames 2");
		Assert.Equal(850f, Host.Ball.rigidbody.force.z, 0.001);
	}

	[Fact]
	public void TheLayoutCyclesOverWins()
	{
		StartRound();
		foreach (int order in new[] { 1, 2, 0 })
		{
			KnockAllDown();
			Assert.Equal(order, Host.Root._order);
			Do("frames 61", "again", "frames 100");
		}
	}

	[Fact]
	public void AReloadWaitsTheFullTimeAfterAThrowLateInASecond()
	{
		StartRound();
		Do("touch 100 100", "frames 1");
		// Steps one frame at a time until the time two frames ahead falls 0.8 s or more past a
		// whole second, so the lift comes late in a second.
		while ((Time.time + 2f / 30f) % 1f < 0.8f)
		{
			Do("frames 1");
		}
		// w1 must not be queued within 76 frames of the lift, but must be by 78.
		Do("lift", "frames 2", "frames 74");
		Assert.Equal(0, Count("schild: animation w1 queued"));
		Do("frames 2");
		Assert.Equal(1, Count("schild: animation w1 queued"));
	}

	[Fact]
	public void ATouchVariantLiftOffItsTextureThrowsNothing()
	{
		Host.Load();
		// The second touch replaces the first. Lifting it at 100, 700, off the texture, throws
		// nothing.
		Do("touch 900 100", "frames 1", "touch 100 700", "lift", "frames 1");
		Assert.Equal(Vector3.zero, Host.Ball.rigidbody.force);
	}

	[Fact]
	public void TheTouchVariantIgnoresASecondTouch()
	{
		Host.Load();
		Touch onTexture = new Touch { position = new Vector2(900f, 100f), phase = TouchPhase.Began };
		// Set directly, without going through Run, so that two touches are down at once. With two
		// touches the text stays unset.
		Input.touches = new[] { onTexture, onTexture };
		Do("frames 1", "camera 0 0 2", "frames 1");
		Assert.Null(GameObject.Find("txt").guiText.text);
	}
}
