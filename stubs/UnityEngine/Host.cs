// Stand-in for the Unity engine (not the engine): what the host sets each frame (time, screen,
// touches, keys, cameras) and the GUI calls. The host reads levelRequested and quitRequested.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Time
	{
		public static float time;
	}

	public static class Screen
	{
		public static int width;

		public static int height;
	}

	public enum RuntimePlatform
	{
		Android = 11
	}

	public static class Application
	{
		public static RuntimePlatform platform;

		public static int levelRequested = -1;

		public static bool quitRequested;

		public static void LoadLevel(int index)
		{
			levelRequested = index;
			Debug.Log("level " + index + " loaded");
		}

		public static void Quit()
		{
			quitRequested = true;
			Debug.Log("quit");
		}
	}

	public enum KeyCode
	{
		Escape = 27,
		Home = 278,
		Menu = 319
	}

	public enum TouchPhase
	{
		Began,
		Moved,
		Stationary,
		Ended
	}

	public struct Touch
	{
		public Vector2 position;

		public TouchPhase phase;
	}

	public static class Input
	{
		public static Touch[] touches = new Touch[0];

		public static readonly List<KeyCode> held = new List<KeyCode>();

		public static int touchCount { get { return touches.Length; } }

		public static bool GetKey(KeyCode key)
		{
			return held.Contains(key);
		}
	}

	public class Camera : Component
	{
		public static Camera main;

		public static Camera mainCamera;
	}

	public enum EventType
	{
		Repaint = 7,
		Layout = 8
	}

	public class Event
	{
		public static readonly Event current = new Event();

		public EventType type;
	}

	public class GUIStyle
	{
		public static readonly GUIStyle none = new GUIStyle();
	}

	public static class GUI
	{
		// What the Repaint pass of the current frame drew.
		public static readonly List<(Rect rect, Texture texture)> drawn = new List<(Rect, Texture)>();

		public static void DrawTexture(Rect position, Texture image)
		{
			if (Event.current.type == EventType.Repaint)
			{
				drawn.Add((position, image));
			}
		}

		// True on a Repaint pass while a touch that has not ended lies inside the rect. GUI y runs
		// down from the top, touch y up from the bottom.
		public static bool RepeatButton(Rect position, string text, GUIStyle style)
		{
			if (Event.current.type != EventType.Repaint)
			{
				return false;
			}
			foreach (Touch touch in Input.touches)
			{
				if (touch.phase != TouchPhase.Ended && position.Contains(new Vector2(touch.position.x, Screen.height - touch.position.y)))
				{
					return true;
				}
			}
			return false;
		}
	}
}
