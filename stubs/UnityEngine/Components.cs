// Stand-in for the Unity engine's small components and assets, as the game calls them: Animator keeps
// its parameters, Animation plays for its clip's length, and the rest hold their values (no rendering,
// no physics, no sound).
using System.Collections.Generic;

namespace UnityEngine
{
	public enum AnimatorUpdateMode
	{
		Normal,
		AnimatePhysics,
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
	}

	public class AnimationClip : Object
	{
		public float length;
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
		readonly Dictionary<string, AnimationState> m_States = new Dictionary<string, AnimationState>();

		/// <summary>Plays the clip; it is playing for the clip's length of game time.</summary>
		public bool Play()
		{
			if (clip == null)
				return false;
			m_PlayEnd = Time.time + clip.length;
			return true;
		}

		public void Stop()
		{
			m_PlayEnd = -1f;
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

		public Material material
		{
			get { return materials.Length > 0 ? materials[0] : null; }
			set { materials = new[] { value }; }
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
