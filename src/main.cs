/*
 * Runs the can round. The first markerFound starts initGame, which plays the sign and box
 * animations; startAnimation then spawns six kinematic cans in one of three layouts under a moving
 * parent. Update slides that parent along -z to -0.6, then frees the cans and enables throwing.
 * After that it polls checkCans each frame, which declares a win when all six are out of their
 * zone, opens the bank and starts fireworks. The static _inGame, _win and btn_fire._status
 * coordinate with the throw scripts, and resetScene clears them and rebuilds the cans.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class main : MonoBehaviour
{
	[NonSerialized]
	private static bool _first;

	[NonSerialized]
	public static float _startWidth = 1024f;

	[NonSerialized]
	public static float _startHeight = 768f;

	public GameObject[] _cans;

	public GameObject _dose;

	private bool moveCans;

	private GameObject _bank;

	public GameObject _null;

	private GameObject _empty;

	[NonSerialized]
	public static bool _inGame;

	private btn_fire _fireScript;

	[NonSerialized]
	public static bool _win;

	public GameObject _screen_win;

	public GameObject _screen_lose;

	public GameObject _gui_werbung;

	private GameObject _schild;

	public GameObject _firework;

	[NonSerialized]
	public static bool _markerFound;

	public AudioClip _soundWin;

	public AudioClip _soundLose;

	public bool _isFirework;

	private int _counter;

	private bool _left = true;

	private gui_throw _throwScript;

	public int _order;

	/// <summary>
	/// Three layouts of six can positions each; _order picks one, advancing after each win and
	/// returning to 0 after a loss.
	/// </summary>
	public Vector3[,] _positions = new Vector3[3, 6];

	public void Update()
	{
		if (Application.platform == RuntimePlatform.Android)
		{
			if (Input.GetKey(KeyCode.Home) || Input.GetKey(KeyCode.Escape) || Input.GetKey(KeyCode.Menu))
			{
				Application.Quit();
				return;
			}
		}
		if (moveCans)
		{
			// Moving 0.01 per frame from 0, the parent takes about 60 frames to arrive, so the
			// speed depends on the frame rate.
			if (!(_empty.transform.position.z <= -0.6f))
			{
				Vector3 position = _empty.transform.position;
				position.z -= 0.01f;
				_empty.transform.position = position;
			}
			else
			{
				// On arrival the button shows, throws are allowed and the cans fall under physics.
				btn_fire._status = 0;
				_inGame = true;
				moveCans = false;
				for (int i = 0; i < 6; i++)
				{
					_cans[i].rigidbody.isKinematic = false;
				}
			}
		}
		else if (!_win)
		{
			// A check starts every frame until a win; the win path sets _win before its first
			// wait, so later frames stop starting checks.
			StartCoroutine_Auto(checkCans());
		}
		if (_isFirework)
		{
			// About 20% of frames increment the counter, so a firework spawns every 35 frames or
			// so, alternating sides with opposite tilts.
			if (!(UnityEngine.Random.value * 10f <= 8f))
			{
				_counter++;
			}
			if (_counter > 6)
			{
				Vector3 spawnPosition = default(Vector3);
				int angle = 20;
				if (_left)
				{
					_left = false;
					spawnPosition = new Vector3(-0.14f, 0.12f, 0f);
					angle = 20;
				}
				else
				{
					_left = true;
					spawnPosition = new Vector3(0.12f, 0.12f, 0f);
					angle = -20;
				}
				GameObject firework = (GameObject)UnityEngine.Object.Instantiate(_firework, spawnPosition, Quaternion.identity);
				Vector3 eulerAngles = firework.transform.eulerAngles;
				eulerAngles.z = angle;
				firework.transform.eulerAngles = eulerAngles;
				_counter = 0;
			}
		}
	}

	public IEnumerator checkCans()
	{
		int downCount = 0;
		for (int i = 0; i < 6; i++)
		{
			if (_inGame && _cans[i] != null)
			{
				// A can is down when y is below 0.12, |x| is over 0.5, or z is outside
				// -0.24..0.19; null cans count nothing.
				if (!(_cans[i].transform.position.y < 0.12f) && !(Mathf.Abs(_cans[i].transform.position.x) > 0.5f) && !(_cans[i].transform.position.z > 0.19f) && _cans[i].transform.position.z >= -0.24f)
				{
					continue;
				}
				downCount++;
			}
		}
		if (downCount >= 6)
		{
			btn_fire._status = -1;
			_throwScript._status = -1;
			_win = true;
			// _order cycles 0, 1, 2, so the next round uses the next layout.
			_order++;
			if (_order > 2)
			{
				_order = 0;
			}
			audio.PlayOneShot(_soundWin);
			_bank.animation.Play("open");
			// Fireworks start 0.5 s after the win and the win screen 2 s after it.
			yield return new WaitForSeconds(0.5f);
			_isFirework = true;
			yield return new WaitForSeconds(1.5f);
			_screen_win.active = true;
		}
	}

	public void resetScene()
	{
		_isFirework = false;
		audio.Stop();
		// Sampling frame 0 undoes the bank's open pose.
		_bank.SampleAnimation(_bank.animation.clip, 0f);
		_schild.animation.Play("start");
		moveCans = false;
		_inGame = false;
		_win = false;
		btn_fire._status = 1;
		// -1 so the resetBall below brings the count to 0.
		btn_fire._reloadCount = -1;
		_fireScript.resetBall();
		for (int i = 0; i < 6; i++)
		{
			// startAnimation refills the same slots with new cans in the current _order layout.
			UnityEngine.Object.Destroy(_cans[i]);
		}
		StartCoroutine_Auto(startAnimation());
	}

	public void Start()
	{
		_positions[0, 0] = new Vector3(-0.23f, 0.142f, 0.6f);
		_positions[0, 1] = new Vector3(0f, 0.142f, 0.6f);
		_positions[0, 2] = new Vector3(0.23f, 0.142f, 0.6f);
		_positions[0, 3] = new Vector3(-0.11f, 0.394f, 0.6f);
		_positions[0, 4] = new Vector3(0.11f, 0.394f, 0.6f);
		_positions[0, 5] = new Vector3(0f, 0.646f, 0.6f);
		_positions[1, 0] = new Vector3(-0.26f, 0.142f, 0.6f);
		_positions[1, 1] = new Vector3(-0.085f, 0.142f, 0.6f);
		_positions[1, 2] = new Vector3(0.085f, 0.142f, 0.6f);
		_positions[1, 3] = new Vector3(0.26f, 0.142f, 0.6f);
		_positions[1, 4] = new Vector3(-0.165f, 0.394f, 0.6f);
		_positions[1, 5] = new Vector3(0.16f, 0.394f, 0.6f);
		_positions[2, 0] = new Vector3(-0.23f, 0.142f, 0.6f);
		_positions[2, 1] = new Vector3(0f, 0.142f, 0.6f);
		_positions[2, 2] = new Vector3(0.23f, 0.142f, 0.6f);
		_positions[2, 3] = new Vector3(-0.23f, 0.394f, 0.6f);
		_positions[2, 4] = new Vector3(0f, 0.394f, 0.6f);
		_positions[2, 5] = new Vector3(0.23f, 0.394f, 0.6f);
		_win = false;
		_first = true;
		moveCans = false;
		_inGame = false;
		_markerFound = false;
		_isFirework = false;
		_counter = 0;
		_left = true;
		_order = 0;
		// Looked up while still active, since Find returns only active objects, then hidden below.
		_screen_win = GameObject.Find("screen_win");
		_screen_lose = GameObject.Find("screen_lose");
		_gui_werbung = GameObject.Find("gui_werbung");
		_fireScript = (btn_fire)GameObject.Find("btn_fire").GetComponent(typeof(btn_fire));
		_throwScript = (gui_throw)GameObject.Find("gui_throw").GetComponent(typeof(gui_throw));
		_schild = GameObject.Find("schild");
		_bank = GameObject.Find("bank");
		_gui_werbung.active = false;
		_screen_win.active = false;
		_screen_lose.active = false;
		// Throw button hidden until cans are placed.
		btn_fire._status = -1;
	}

	public void lose()
	{
		// A loss restarts at the first layout.
		_order = 0;
		audio.PlayOneShot(_soundLose);
	}

	public IEnumerator initGame()
	{
		_gui_werbung.active = true;
		_throwScript._status = 0;
		_schild.animation.Play("start");
		_schild.audio.Play();
		// A fresh parent for the bank and later the cans, so moving it moves them together.
		_empty = (GameObject)UnityEngine.Object.Instantiate(_null);
		_bank.transform.parent = _empty.transform;
		GameObject.Find("box").audio.Play();
		yield return new WaitForSeconds(0.5f);
		GameObject.Find("box").animation.Play("start");
		StartCoroutine_Auto(startAnimation());
	}

	public IEnumerator startAnimation()
	{
		_empty.transform.position = Vector3.zero;
		Vector3 position = _bank.transform.position;
		position.z = 0.6f;
		_bank.transform.position = position;
		moveCans = false;
		int i = 0;
		while (i < 6)
		{
			GameObject newCan = (GameObject)UnityEngine.Object.Instantiate(_dose);
			// Positions are world coordinates, set before parenting, so the cans keep them when
			// attached under _empty.
			newCan.transform.position = _positions[_order, i];
			newCan.rigidbody.isKinematic = true;
			_cans[i] = newCan;
			Vector3 eulerAngles = newCan.transform.eulerAngles;
			eulerAngles.y = UnityEngine.Random.value * 360f;
			newCan.transform.eulerAngles = eulerAngles;
			newCan.transform.parent = _empty.transform;
			i++;
		}
		// Image 1 shows while the cans slide in; Update switches to 0 on arrival.
		btn_fire._status = 1;
		yield return new WaitForSeconds(0.4f);
		moveCans = true;
		_bank.audio.Play();
	}

	public void markerFound()
	{
		// Later detections only update the flag.
		if (_first)
		{
			_first = false;
			StartCoroutine_Auto(initGame());
		}
		_markerFound = true;
	}

	public void markerLost()
	{
		_markerFound = false;
	}

	public void OnApplicationPause(bool pause)
	{
		if (!pause)
		{
			return;
		}
		// Pausing reloads scene 0, and each Start resets the static flags.
		Application.LoadLevel(0);
	}

	public void Main()
	{
	}
}
