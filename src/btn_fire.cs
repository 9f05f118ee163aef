/*
 * Drives the throw button. OnGUI draws the button image chosen by the static _status and sets
 * _pressed while it is held. Update turns the distance the main camera has moved since the press
 * into a power step, which gui_throw displays; on release it plays a sound and launches the ball
 * with a force scaled by that power. When 2.5 seconds have passed after a throw without a win,
 * resetBall puts the ball back in front of the camera and counts a reload. The third reload ends
 * the round as a loss through main.
 */
using System;
using UnityEngine;

[Serializable]
public class btn_fire : MonoBehaviour
{
	/// <summary>
	/// _status picks the entry: Update sets 2 while the button is held, inputUp sets 1 after a
	/// throw, and the reload timeout sets 0.
	/// </summary>
	public Texture2D[] _texture;

	public bool _fullscreen;

	public bool _keep = true;

	private bool _off;

	public float _w;

	public float _h;

	public float _x;

	public float _y;

	private GameObject _ball;

	private bool _pressed;

	private bool _up;

	private Vector3 _pressPosition;

	private float _speed;

	private GameObject _target;

	private bool _down;

	[NonSerialized]
	public static bool _fired;

	private float _startTime;

	[NonSerialized]
	public static int _reloadCount;

	private main _mainScript;

	private gui_throw _throwScript;

	private GameObject _schild;

	public AudioClip _soundThrow;

	public AudioClip _soundClick;

	/// <summary>
	/// Last power step that clicked, so the click sounds only when the step changes.
	/// </summary>
	private int _statOld;

	/// <summary>
	/// Replaced in Start by the gui_throw texture count minus one, so steps 0.._stufen index those
	/// textures.
	/// </summary>
	private int _stufen = 3;

	/// <summary>
	/// Camera travel, in world units, that gives full power.
	/// </summary>
	private float _maxDist = 2f;

	private float _maxSpeed = 1.5f;

	[NonSerialized]
	public static int _status = -1;

	public void Start()
	{
		_pressed = false;
		_up = false;
		_down = false;
		_fired = false;
		_startTime = 0;
		_reloadCount = 0;
		_mainScript = (main)GameObject.Find("root").GetComponent(typeof(main));
		_ball = GameObject.Find("ball");
		_pressPosition = Vector3.zero;
		_target = GameObject.Find("DosenRoot");
		_throwScript = (gui_throw)GameObject.Find("gui_throw").GetComponent(typeof(gui_throw));
		_schild = GameObject.Find("schild");
		// With four power textures, for example, _stufen becomes 3, and steps 0–3 map one-to-one
		// onto them.
		_stufen = _throwScript._texture.Length - 1;
	}

	public void OnGUI()
	{
		float ratio = _w / _h;
		// Scales _h from the 768 reference height to the screen and keeps the _w/_h aspect; for
		// example, _h 128 on a 1536-high screen gives 256.
		int height = (int)(_h / main._startHeight * Screen.height);
		int width = (int)(height * ratio);
		if (!_off)
		{
			if (_fullscreen)
			{
				_w = Screen.width;
				_h = Screen.height;
			}
			if (_status > -1)
			{
				// _x is a pixel offset, while _y is a fraction of the screen height; _y 1 puts the
				// button's bottom edge at the screen bottom.
				GUI.DrawTexture(new Rect(_x, _y * Screen.height - height * _y, width, height), _texture[_status]);
				// With an empty label and no style this is an invisible hit area over the texture,
				// reporting true while it is held.
				if (GUI.RepeatButton(new Rect(_x, _y * Screen.height - height * _y, width, height), string.Empty, GUIStyle.none))
				{
					// Only the first frame of a hold records the camera position; it stays the
					// reference for the power.
					if (!_up)
					{
						_pressPosition = Camera.mainCamera.transform.position;
					}
					_up = true;
					_pressed = true;
				}
				else if (Event.current.type == EventType.Repaint)
				{
					// Clearing only on Repaint makes one held-or-not decision per frame; once it
					// is cleared, Update treats the hold as released.
					_pressed = false;
				}
			}
		}
	}

	public void Update()
	{
		if (_pressed)
		{
			if (_pressPosition != null)
			{
				_status = 2;
				// For example, 1.2 units moved / 2 = 0.6, which the clamps keep in 0..1; with
				// _stufen 3, Floor(0.6 * 3) = 1.
				_speed = Vector3.Distance(Camera.mainCamera.transform.position, _pressPosition) / _maxDist;
				if (!(_speed <= 1f))
				{
					_speed = 1f;
				}
				if (!(_speed >= 0f))
				{
					_speed = 0f;
				}
				int step = (int)Mathf.Floor(_speed * _stufen);
				if (step > _stufen)
				{
					step = _stufen;
				}
				else if (step < 0)
				{
					step = 0;
				}
				if (step != _statOld)
				{
					audio.PlayOneShot(_soundClick);
					_statOld = step;
				}
				_throwScript._status = step;
			}
		}
		else if (_up)
		{
			// _up still being set after the hold ends marks the release, so this branch runs once
			// per throw.
			audio.PlayOneShot(_soundThrow);
			_up = false;
			_startTime = Time.time;
			inputUp();
		}
		// After a non-winning throw, the ball is reloaded 2.5 s after release, and _status 0 shows
		// the button again.
		if (_fired && !main._win && !((Time.time - _startTime) <= 2.5f))
		{
			_status = 0;
			resetBall();
		}
	}

	public void inputUp()
	{
		// Throws only during play, never after a win, and one at a time.
		if (!_fired && main._inGame && !main._win)
		{
			_statOld = 0;
			_status = 1;
			_fired = true;
			Color color = _ball.renderer.material.color;
			color.a = 1f;
			_ball.renderer.material.color = color;
			_down = false;
			// The ball leaves the camera for the can root, so it no longer moves with the device.
			_ball.transform.parent = _target.transform;
			// Turns the ball from a kinematic trigger into a physics body under gravity that can
			// hit the cans.
			_ball.collider.isTrigger = false;
			_ball.rigidbody.isKinematic = false;
			_ball.rigidbody.useGravity = true;
			// Power 0 gives a force of 100 along the ball's forward, and full power gives 500 * 1
			// * 1.5 + 100 = 850.
			Vector3 force = _ball.transform.forward * 500f * _speed * _maxSpeed + _ball.transform.forward * 100f;
			_ball.rigidbody.AddForce(force);
		}
	}

	public void resetBall()
	{
		// These two are cleared even after a win; the ball itself then stays where it landed.
		_fired = false;
		_throwScript._status = 0;
		if (main._win)
		{
			return;
		}
		_ball.collider.isTrigger = true;
		_ball.rigidbody.isKinematic = true;
		_ball.rigidbody.useGravity = false;
		// Under the camera again, the ball is placed at the camera, moved 0.4 down and 1 forward
		// in its own axes, then tilted -20 on x.
		_ball.transform.parent = Camera.mainCamera.transform;

		_ball.transform.position = Camera.main.transform.position;
		_ball.transform.localEulerAngles = Vector3.zero;

		_ball.transform.Translate(0f, -0.4f, 1f);

		Vector3 angles = _ball.transform.localEulerAngles;
		angles.x = -20f;
		_ball.transform.localEulerAngles = angles;

		Color color = _ball.renderer.material.color;
		color.a = 0.5f;
		_ball.renderer.material.color = color;

		_reloadCount++;
		if (_reloadCount >= 3)
		{
			// The third reload is a loss: setting _win stops throws and can checks, and the lose
			// screen appears.
			_mainScript.lose();
			main._win = true;
			_reloadCount = 0;
			_throwScript._status = -1;
			_status = -1;
			_schild.animation.PlayQueued("w3");
			_mainScript._screen_lose.active = true;
		}
		// The first and second reloads queue their sign animation, and the sign's sound plays on
		// every reload.
		if (_reloadCount == 1)
		{
			_schild.animation.PlayQueued("w1");
		}
		if (_reloadCount == 2)
		{
			_schild.animation.PlayQueued("w2");
		}
		_schild.audio.Play();
	}

	public void Main()
	{
	}
}
