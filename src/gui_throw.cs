/*
 * Draws one image from _texture, picked by _status, which btn_fire and main set; -1 draws nothing.
 * The size scales from the 768-high reference.
 */
using System;
using UnityEngine;

[Serializable]
public class gui_throw : MonoBehaviour
{
	public Texture2D[] _texture;

	public int _status = -1;

	public bool _fullscreen;

	public bool _keep = true;

	private bool _off;

	public int _w;

	public int _h;

	public float _x;

	public float _y;

	private main _mainScript;

	public void Start()
	{
		_mainScript = (main)GameObject.Find("root").GetComponent(typeof(main));
	}

	public void OnGUI()
	{
		// The cast keeps integer _w and _h from truncating the aspect ratio.
		float ratio = (float)_w / _h;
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
				// _x and _y anchor by fraction: 0 aligns the left or top edge, 1 the right or
				// bottom edge, and 0.5 centers.
				GUI.DrawTexture(new Rect(Screen.width * _x - width * _x, Screen.height * _y - height * _y, width, height), _texture[_status]);
			}
		}
	}

	public void Main()
	{
	}
}
