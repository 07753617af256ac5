// Stand-in for the Unity engine (UnityEngine.dll): camera, colliders, audio and assets. Plain
// stand-in: they keep their state; nothing is drawn or heard.
using System.Linq;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		[SerializeField] Rect m_Rect = new Rect(0, 0, 1, 1);
		public float orthographicSize = 1;
		public Rect rect { get { return m_Rect; } set { m_Rect = value; } }

		/// <summary>The first enabled camera of an active object.</summary>
		public static Camera main
		{
			get
			{
				return Player.Roots().SelectMany(Player.Tree).Where(g => g.activeInHierarchy)
					.Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c && c.enabled);
			}
		}

		/// <summary>Orthographic: the camera's position is the screen's centre, orthographicSize half its height.</summary>
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 d = position - transform.position;
			float unit = Screen.height / (2 * orthographicSize);
			return new Vector3(Screen.width / 2f + d.x * unit, Screen.height / 2f + d.y * unit, d.z);
		}
	}

	public class Collider : Component
	{
		[SerializeField] bool m_Enabled = true;
		public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
	}

	public class BoxCollider : Collider { }

	public class Animator : Behaviour { }

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1;
		public bool loop;
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
		public void Pause() { isPlaying = false; }
		public void Stop() { isPlaying = false; }
	}

	public class Texture2D : Object { }
}
