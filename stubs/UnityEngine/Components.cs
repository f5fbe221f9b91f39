// Stand-in for the Unity engine's small components and assets, as the game calls them: Animator keeps
// its parameters, Animation plays for its clip's length (turning on the children that its clip
// animates), a Camera maps screen and view points to the world (orthographically), and the rest hold
// their values (no rendering, no physics, no sound).
using System.Collections.Generic;

namespace UnityEngine
{
	public enum AnimatorUpdateMode
	{
		Normal,
		UnscaledTime
	}

	public class Animator : Behaviour
	{
		internal readonly SortedDictionary<string, object> m_Parameters = new SortedDictionary<string, object>();
		public float speed = 1f;
		public AnimatorUpdateMode updateMode;

		public void SetBool(string name, bool value)
		{
			m_Parameters[name] = value;
		}

		public bool GetBool(string name)
		{
			return m_Parameters.TryGetValue(name, out object v) && v is bool b && b;
		}

		public void SetInteger(string name, int value)
		{
			m_Parameters[name] = value;
		}

		public void SetTrigger(string name)
		{
			m_Parameters[name] = "trigger";
		}

		public int GetInteger(string name)
		{
			return m_Parameters.TryGetValue(name, out object v) && v is int i ? i : 0;
		}
	}

	public class AnimationClip : Object
	{
		public float length;
		/// <summary>Stand-in only: the clip's active-flag curves, a child (by path) turned on at a time.</summary>
		public AnimationActiveKey[] activeKeys = new AnimationActiveKey[0];
	}

	[System.Serializable]
	public class AnimationActiveKey
	{
		public string path;
		public float time;
	}

	public class AnimationState
	{
		public float time;
		public bool enabled;
	}

	public class Animation : Behaviour
	{
		public AnimationClip clip;
		internal float m_PlayEnd = -1f;
		int m_Plays;
		readonly Dictionary<string, AnimationState> m_States = new Dictionary<string, AnimationState>();

		/// <summary>Plays the clip; it is playing for the clip's length of game time, and sets the active flags
		/// of its keys as their times come.</summary>
		public bool Play()
		{
			if (clip == null)
				return false;
			float start = Time.time;
			m_PlayEnd = start + clip.length;
			int play = ++m_Plays;
			var keys = new List<AnimationActiveKey>(clip.activeKeys);
			System.Func<bool> tick = () =>
			{
				if (play != m_Plays || this == null)
					return false;
				foreach (AnimationActiveKey key in keys.ToArray())
					if (key.time <= Time.time - start)
					{
						keys.Remove(key);
						Transform t = transform.Find(key.path);
						if (t != null)
							t.gameObject.SetActive(true);
					}
				return keys.Count > 0;
			};
			if (tick())
				FrameLoop.AddTicker(tick);
			return true;
		}

		public void Stop()
		{
			m_PlayEnd = -1f;
			m_Plays++;
		}

		public void Sample()
		{
		}

		public bool isPlaying
		{
			get { return Time.time < m_PlayEnd; }
		}

		public AnimationState this[string name]
		{
			get
			{
				if (!m_States.TryGetValue(name, out AnimationState s))
					m_States[name] = s = new AnimationState();
				return s;
			}
		}
	}

	public class Camera : Behaviour
	{
		public Color backgroundColor;
		public int cullingMask = -1;
		public float fieldOfView = 60f;
		/// <summary>Half the view's height in world units; points map through an orthographic view (no caller
		/// maps through a perspective one).</summary>
		public float orthographicSize = 5f;

		/// <summary>The world point at that screen point (pixels from the bottom left), z in front of the camera.</summary>
		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			float unit = 2 * orthographicSize / Screen.height;
			return transform.position + transform.rotation * new Vector3((p.x - Screen.width / 2f) * unit, (p.y - Screen.height / 2f) * unit, p.z);
		}

		/// <summary>Where a world point is in the view: x and y from 0 to 1 across it, z in front of the camera.</summary>
		public Vector3 WorldToViewportPoint(Vector3 p)
		{
			Vector3 v = Quaternion.Inverse(transform.rotation) * (p - transform.position);
			float height = 2 * orthographicSize;
			return new Vector3(v.x / (height * Screen.width / Screen.height) + 0.5f, v.y / height + 0.5f, v.z);
		}
	}

	public class GUILayer : Behaviour
	{
	}

	public class FlareLayer : Behaviour
	{
	}

	public class Shader : Object
	{
		public static Shader Find(string name)
		{
			return new Shader { name = name };
		}
	}

	public class Material : Object
	{
		public Shader shader;
		internal readonly Dictionary<string, Color> m_Colors = new Dictionary<string, Color>();

		public void SetColor(string propertyName, Color color)
		{
			m_Colors[propertyName] = color;
		}

		public Color GetColor(string propertyName)
		{
			return m_Colors.TryGetValue(propertyName, out Color c) ? c : default(Color);
		}
	}

	public class Renderer : Component
	{
		public Material[] materials = new Material[0];
		[System.NonSerialized] Material m_Own;

		/// <summary>The renderer's own copy of its first material, made at first use: until then the copies
		/// of an object share their materials.</summary>
		public Material material
		{
			get
			{
				if (m_Own == null && materials.Length > 0)
				{
					m_Own = new Material { name = materials[0].name, shader = materials[0].shader };
					foreach (KeyValuePair<string, Color> pair in materials[0].m_Colors)
						m_Own.m_Colors[pair.Key] = pair.Value;
					materials[0] = m_Own;
				}
				return m_Own;
			}
			set { materials = new[] { m_Own = value }; }
		}
	}

	public class ParticleSystem : Component
	{
		public float playbackSpeed = 1f;
	}

	public class Collider : Component
	{
		public bool enabled = true;
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;

		public void Play()
		{
		}
	}
}
