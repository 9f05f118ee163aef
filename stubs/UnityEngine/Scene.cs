// Stand-in for the Unity engine (not the engine): a scene of named objects with their
// components, and coroutines run as the engine runs them. What a player would see or hear is
// printed, one line each, and kept in Debug.lines. No physics and no rendering.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		public static Object Instantiate(Object original)
		{
			GameObject source = (GameObject)original;
			return Clone(source, source.transform.position, source.transform.eulerAngles);
		}

		// Quaternion.identity is the only rotation the stand-in has, so the clone is unrotated.
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return Clone((GameObject)original, position, Vector3.zero);
		}

		static GameObject Clone(GameObject source, Vector3 position, Vector3 eulerAngles)
		{
			GameObject clone = new GameObject(source.name + "(Clone)");
			foreach (Component part in source.components)
			{
				clone.components.Add(part.CopyTo(clone));
			}
			clone.transform.position = position;
			clone.transform.eulerAngles = eulerAngles;
			Debug.Log(clone.name + ": spawned at " + position);
			return clone;
		}

		public static void Destroy(Object obj)
		{
			GameObject gameObject = (GameObject)obj;
			gameObject.transform.parent = null;
			GameObject.scene.Remove(gameObject);
			Debug.Log(gameObject.name + ": destroyed");
		}
	}

	public class GameObject : Object
	{
		// The live objects of the loaded scene; the host clears it to load the scene anew.
		public static readonly List<GameObject> scene = new List<GameObject>();

		public readonly List<Component> components = new List<Component>();

		public readonly Transform transform;

		bool _active = true;

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform();
			transform.gameObject = this;
			scene.Add(this);
		}

		public static GameObject Find(string name)
		{
			return scene.Find(g => g.name == name);
		}

		public Rigidbody rigidbody { get { return (Rigidbody)GetComponent(typeof(Rigidbody)); } }
		public Collider collider { get { return (Collider)GetComponent(typeof(Collider)); } }
		public Renderer renderer { get { return (Renderer)GetComponent(typeof(Renderer)); } }
		public AudioSource audio { get { return (AudioSource)GetComponent(typeof(AudioSource)); } }
		public Animation animation { get { return (Animation)GetComponent(typeof(Animation)); } }
		public GUIText guiText { get { return (GUIText)GetComponent(typeof(GUIText)); } }

		public bool active
		{
			get { return _active; }
			set
			{
				_active = value;
				Debug.Log(name + (value ? ": shown" : ": hidden"));
			}
		}

		public Component GetComponent(Type type)
		{
			return components.Find(type.IsInstanceOfType);
		}

		public Component AddComponent(Type type)
		{
			Component part = (Component)Activator.CreateInstance(type);
			part.gameObject = this;
			components.Add(part);
			return part;
		}

		public void SampleAnimation(AnimationClip clip, float time)
		{
			Debug.Log(name + ": animation " + clip.name + " sampled at " + time);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;

		public Transform transform { get { return gameObject.transform; } }
		public AudioSource audio { get { return gameObject.audio; } }
		public GUITexture guiTexture { get { return (GUITexture)gameObject.GetComponent(typeof(GUITexture)); } }

		internal Component CopyTo(GameObject owner)
		{
			Component copy = (Component)MemberwiseClone();
			copy.gameObject = owner;
			return copy;
		}
	}

	public class MonoBehaviour : Component
	{
		static readonly List<(MonoBehaviour owner, IEnumerator routine, float until)> _waiting = new List<(MonoBehaviour, IEnumerator, float)>();

		// Runs the body at once up to its first yield.
		public void StartCoroutine_Auto(IEnumerator routine)
		{
			if (routine.MoveNext())
			{
				WaitForSeconds wait = routine.Current as WaitForSeconds;
				_waiting.Add((this, routine, Time.time + (wait == null ? 0f : wait.seconds)));
			}
		}

		// The host calls this once a frame: a routine resumes on the first frame whose time has
		// passed its wait, and stops once its object has left the scene.
		public static void RunCoroutines()
		{
			foreach (var waiting in _waiting.ToArray())
			{
				bool live = GameObject.scene.Contains(waiting.owner.gameObject);
				if (!live || Time.time >= waiting.until)
				{
					_waiting.Remove(waiting);
					if (live)
					{
						waiting.owner.StartCoroutine_Auto(waiting.routine);
					}
				}
			}
		}
	}

	public class WaitForSeconds
	{
		public readonly float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	// Keeps world positions; moving a parent moves its children by the same step. Rotations are
	// not composed: a child's world angles are its parent's plus its own.
	public class Transform : Component
	{
		Vector3 _position;

		Transform _parent;

		readonly List<Transform> _children = new List<Transform>();

		public Vector3 eulerAngles;

		public Vector3 position
		{
			get { return _position; }
			set
			{
				Vector3 step = value - _position;
				_position = value;
				foreach (Transform child in _children)
				{
					child.position = child.position + step;
				}
			}
		}

		public Transform parent
		{
			get { return _parent; }
			set
			{
				if (_parent != null)
				{
					_parent._children.Remove(this);
				}
				_parent = value;
				if (value != null)
				{
					value._children.Add(this);
				}
			}
		}

		public Vector3 localEulerAngles
		{
			get { return _parent == null ? eulerAngles : eulerAngles - _parent.eulerAngles; }
			set { eulerAngles = _parent == null ? value : value + _parent.eulerAngles; }
		}

		public Vector3 forward { get { return Rotate(new Vector3(0f, 0f, 1f)); } }

		// Moves along the object's own axes.
		public void Translate(float x, float y, float z)
		{
			position = position + Rotate(new Vector3(x, y, z));
		}

		// The engine's order: about z, then x, then y.
		Vector3 Rotate(Vector3 v)
		{
			double r = Math.PI / 180.0;
			float c = (float)Math.Cos(eulerAngles.z * r), s = (float)Math.Sin(eulerAngles.z * r);
			v = new Vector3(v.x * c - v.y * s, v.x * s + v.y * c, v.z);
			c = (float)Math.Cos(eulerAngles.x * r);
			s = (float)Math.Sin(eulerAngles.x * r);
			v = new Vector3(v.x, v.y * c - v.z * s, v.y * s + v.z * c);
			c = (float)Math.Cos(eulerAngles.y * r);
			s = (float)Math.Sin(eulerAngles.y * r);
			return new Vector3(v.x * c + v.z * s, v.y, v.z * c - v.x * s);
		}
	}

	public class Rigidbody : Component
	{
		public bool isKinematic;

		public bool useGravity;

		// The last force added, for the host to show.
		public Vector3 force;

		public void AddForce(Vector3 force)
		{
			this.force = force;
			Debug.Log(gameObject.name + ": force " + force);
		}
	}

	public class Collider : Component
	{
		public bool isTrigger;
	}

	public class Renderer : Component
	{
		public Material material = new Material();
	}

	public class Material : Object
	{
		public Color color;
	}

	public class AudioSource : Component
	{
		public void Play()
		{
			Debug.Log(gameObject.name + ": sound plays");
		}

		public void Stop()
		{
			Debug.Log(gameObject.name + ": sound stops");
		}

		public void PlayOneShot(AudioClip clip)
		{
			Debug.Log(gameObject.name + ": sound " + clip.name);
		}
	}

	public class AudioClip : Object
	{
	}

	public class Animation : Component
	{
		public AnimationClip clip;

		public void Play(string animation)
		{
			Debug.Log(gameObject.name + ": animation " + animation);
		}

		public void PlayQueued(string animation)
		{
			Debug.Log(gameObject.name + ": animation " + animation + " queued");
		}
	}

	public class AnimationClip : Object
	{
	}

	public class GUIText : Component
	{
		public string text;
	}

	public class GUITexture : Component
	{
		// The texture's rectangle in screen pixels, y up from the bottom as touches give it.
		public Rect pixelInset;

		public bool HitTest(Vector2 screenPosition)
		{
			return pixelInset.Contains(screenPosition);
		}
	}

	public class Texture : Object
	{
	}

	public class Texture2D : Texture
	{
	}

	public static class Debug
	{
		public static readonly List<string> lines = new List<string>();

		public static void Log(object message)
		{
			lines.Add(message.ToString());
			Console.WriteLine(message);
		}
	}
}
