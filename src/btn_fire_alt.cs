/*
 * Touch variant of the throw control. A single touch that begins on this object's GUITexture
 * records the camera position; while it is held, the camera travel is shown in the "txt" GUIText.
 * When that touch ends over the texture, the ball is released along the camera's forward with a
 * force scaled by the travel. It keeps no throw limit and no reset.
 */
using System;
using UnityEngine;

[Serializable]
public class btn_fire_alt : MonoBehaviour
{
	private bool _down;

	private int _count;

	public float _max = 500f;

	public GUITexture _bar;

	public GUITexture _btn;

	private Vector3 _pressPosition;

	private float _speed;

	private GameObject _target;

	public Texture2D[] _texture;

	public int _status;

	public bool _fullscreen;

	public bool _keep = true;

	private bool _off;

	private GameObject _ball;

	private bool _pressed;

	private bool _up;

	public void Start()
	{
		_pressPosition = Vector3.zero;
		_target = GameObject.Find("DosenRoot");
		_ball = GameObject.Find("ball");
	}

	public void Update()
	{
		if (_down)
		{
			if (_pressPosition != null)
			{
				// Unlike btn_fire, the raw distance is used, not scaled to 0..1.
				_speed = Vector3.Distance(Camera.mainCamera.transform.position, _pressPosition);
			}
			GameObject.Find("txt").guiText.text = _speed.ToString();
		}
		// Only one-finger input is handled; with no touches or several, nothing is pressed or
		// released.
		if (Input.touchCount != 1)
			return;
		Touch touch = default(Touch);
		if (Input.touchCount != 0)
		{
			touch = Input.touches[0];
		}
		// A release outside the texture does not throw, and _down stays set.
		if(guiTexture.HitTest(touch.position))
		{
			if(touch.phase == TouchPhase.Began)
			{
				_pressPosition = Camera.mainCamera.transform.position;
				_down = true;
			}
			if(touch.phase == TouchPhase.Ended)
			{
				inputUp();
			}
		}
	}

	public void inputUp()
	{
		// Capping at 5 limits the force to between 100 and 5 * 500 + 100 = 2600.
		if (!(_speed <= 5f))
		{
			_speed = 5f;
		}
		Color color = _ball.renderer.material.color;
		color.a = 1f;
		_ball.renderer.material.color = color;
		_down = false;
		_ball.transform.parent = _target.transform;
		_ball.rigidbody.isKinematic = false;
		_ball.rigidbody.useGravity = true;
		_ball.rigidbody.AddForce(Camera.mainCamera.transform.forward * 500f * _speed + Camera.mainCamera.transform.forward * 100f);
	}

	public void Main()
	{
	}
}
