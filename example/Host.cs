// The example host, a stand-in for the engine's host, the AR tracker, the touch screen and the
// physics: it loads the scene the scripts look up, runs frames of 1/30 s, and reads host events
// from standard input, one a line. Art and sounds are blank placeholders.
using System;
using System.Globalization;
using UnityEngine;

public static class Host
{
	/// <summary>
	/// Load replaces all four scripts and the ball on each reload, so a reference kept from before
	/// a reload points into the old scene.
	/// </summary>
	public static main Root;

	public static btn_fire Fire;

	public static gui_throw Meter;

	public static btn_fire_alt Alt;

	public static GameObject Ball;

	/// <summary>
	/// Load never resets this, so Time.time keeps rising across reloads.
	/// </summary>
	static int _frame;

	public static void Main()
	{
		Load();
		string line;
		while (!Application.quitRequested && (line = Console.ReadLine()) != null)
		{
			Run(line);
		}
	}

	static T Blank<T>(string name) where T : UnityEngine.Object, new()
	{
		return new T { name = name };
	}

	/// <summary>
	/// The GameObject constructor adds the object to GameObject.scene, so GameObject.Find finds it
	/// by name at once.
	/// </summary>
	static GameObject Make(string name, params Type[] parts)
	{
		GameObject made = new GameObject(name);
		foreach (Type part in parts)
		{
			made.AddComponent(part);
		}
		return made;
	}

	public static void Load()
	{
		// Clearing the scene also ends every coroutine still waiting from the last load, since
		// RunCoroutines drops routines whose object has left the scene.
		GameObject.scene.Clear();
		Debug.lines.Clear();
		Input.touches = new Touch[0];
		// Reset here so the reload check in Run fires once for each LoadLevel call.
		Application.levelRequested = -1;
		Application.quitRequested = false;
		Application.platform = RuntimePlatform.Android;
		Screen.width = 1024;
		Screen.height = 768;
		Camera.main = Camera.mainCamera = (Camera)Make("ARCamera", typeof(Camera)).GetComponent(typeof(Camera));
		Ball = Make("ball", typeof(Rigidbody), typeof(Collider), typeof(Renderer));
		Make("schild", typeof(Animation), typeof(AudioSource));
		Make("bank", typeof(Animation), typeof(AudioSource)).animation.clip = Blank<AnimationClip>("open");
		Make("box", typeof(Animation), typeof(AudioSource));
		Make("DosenRoot");
		Make("screen_win");
		Make("screen_lose");
		Make("gui_werbung");
		Make("txt", typeof(GUIText));
		Root = (main)Make("root", typeof(main), typeof(AudioSource)).GetComponent(typeof(main));
		// Six null slots, which Show prints as none until they are filled.
		Root._cans = new GameObject[6];
		Root._dose = Make("dose", typeof(Rigidbody), typeof(Collider), typeof(Renderer));
		Root._null = Make("null");
		Root._firework = Make("firework");
		Root._soundWin = Blank<AudioClip>("win");
		Root._soundLose = Blank<AudioClip>("lose");
		Fire = (btn_fire)Make("btn_fire", typeof(btn_fire), typeof(AudioSource)).GetComponent(typeof(btn_fire));
		Fire._texture = new[] { Blank<Texture2D>("ready"), Blank<Texture2D>("waiting"), Blank<Texture2D>("held") };
		Fire._soundThrow = Blank<AudioClip>("throw");
		Fire._soundClick = Blank<AudioClip>("click");
		Fire._w = Fire._h = 200f;
		Fire._x = 20f;
		Fire._y = 1f;
		Meter = (gui_throw)Make("gui_throw", typeof(gui_throw)).GetComponent(typeof(gui_throw));
		Meter._texture = new[] { Blank<Texture2D>("power0"), Blank<Texture2D>("power1"), Blank<Texture2D>("power2"), Blank<Texture2D>("power3") };
		Meter._w = 100;
		Meter._h = 300;
		Meter._x = 1f;
		Meter._y = 0.5f;
		Alt = (btn_fire_alt)Make("btn_fire_alt", typeof(btn_fire_alt), typeof(GUITexture)).GetComponent(typeof(btn_fire_alt));
		// Spans x from 824 to 1024 and y from 0 to 200, measured up from the bottom. A touch at
		// 900, 100 lands on it; one at 100, 700 does not.
		Alt.guiTexture.pixelInset = new Rect(824f, 0f, 200f, 200f);
		// Start runs only after every object and field above is in place.
		Root.Start();
		Fire.Start();
		Meter.Start();
		Alt.Start();
	}

	static void Frame()
	{
		// Frame 30 gives 1.0 s and frame 45 gives 1.5 s.
		Time.time = ++_frame / 30f;
		Root.Update();
		Fire.Update();
		Alt.Update();
		// A routine started in this frame's Update with a null wait, or a wait of 0, resumes in
		// this same frame, because its time has already been reached.
		MonoBehaviour.RunCoroutines();
		GUI.drawn.Clear();
		// Both passes are needed: DrawTexture records and RepeatButton answers true only on
		// Repaint.
		foreach (EventType pass in new[] { EventType.Layout, EventType.Repaint })
		{
			Event.current.type = pass;
			Fire.OnGUI();
			Meter.OnGUI();
		}
		// A key counts as held for a single frame.
		Input.held.Clear();
		// A lifted touch is seen as Ended by one frame's Updates and GUI, then dropped here.
		// Touches still down turn Stationary, so Began lasts exactly one frame.
		Input.touches = Array.FindAll(Input.touches, t => t.phase != TouchPhase.Ended);
		for (int i = 0; i < Input.touches.Length; i++)
		{
			Input.touches[i].phase = TouchPhase.Stationary;
		}
	}

	static float F(string word)
	{
		return float.Parse(word, CultureInfo.InvariantCulture);
	}

	// Reads one host event; a line it cannot read gets one line saying so.
	public static void Run(string line)
	{
		string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		try
		{
			switch (w[0])
			{
				case "frames":
					for (int i = int.Parse(w[1]); i > 0 && !Application.quitRequested; i--)
					{
						Frame();
					}
					break;
				case "marker": Root.markerFound(); break;
				case "lost": Root.markerLost(); break;
				case "camera": Camera.main.transform.position = new Vector3(F(w[1]), F(w[2]), F(w[3])); break;
				case "touch": Input.touches = new[] { new Touch { position = new Vector2(F(w[1]), F(w[2])), phase = TouchPhase.Began } }; break;
				// With no touch down, this throws IndexOutOfRangeException and the line is
				// reported as unreadable.
				case "lift": Input.touches[0].phase = TouchPhase.Ended; break;
				// An index outside 0 to 5, or a slot still null, ends in the catch below.
				case "can": Root._cans[int.Parse(w[1])].transform.position = new Vector3(F(w[2]), F(w[3]), F(w[4])); break;
				case "again": Root.resetScene(); break;
				case "pause": Root.OnApplicationPause(true); break;
				// A name that KeyCode does not define throws ArgumentException.
				case "key": Input.held.Add(Enum.Parse<KeyCode>(w[1])); break;
				case "show": Show(); break;
				default: throw new FormatException();
			}
		}
		catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException || e is NullReferenceException)
		{
			// Exceptions of any other type are not caught here and leave Run.
			Console.WriteLine("cannot read: " + line);
		}
		// This check runs after the whole line, even an unreadable one. A level requested during a
		// frames run reloads only after every remaining frame of that run has played on the old
		// scene.
		if (Application.levelRequested >= 0)
		{
			Load();
		}
	}

	static void Show()
	{
		foreach (var d in GUI.drawn)
		{
			Console.WriteLine("drawn " + d.texture.name + " at " + d.rect);
		}
		Console.WriteLine("screens: win " + Root._screen_win.active + ", lose " + Root._screen_lose.active);
		for (int i = 0; i < 6; i++)
		{
			Console.WriteLine("can " + i + ": " + (Root._cans[i] == null ? "none" : Root._cans[i].transform.position.ToString()));
		}
		Transform parent = Ball.transform.parent;
		Console.WriteLine("ball: alpha " + Ball.renderer.material.color.a.ToString(CultureInfo.InvariantCulture) + ", parent " + (parent == null ? "none" : parent.gameObject.name) + ", force " + Ball.rigidbody.force);
		Console.WriteLine("txt: " + GameObject.Find("txt").guiText.text);
	}
}
