// Stand-in for the Unity engine's built-in components that the scripts touch (SpriteRenderer,
// Animator, AudioSource, Rigidbody2D) and for UnityEngine.UI (Text, Image, Button, ScrollRect).
// Not the engine: nothing is drawn or heard; each keeps the state that the screen would show.
using System.Collections.Generic;

namespace UnityEngine {
	public class SpriteRenderer : Component {
		public Sprite sprite;
		public Color color = Color.white;
	}

	public class Animator : Behaviour {
		/// <summary>
		/// The state last played.
		/// </summary>
		public string state;

		public void Play(string stateName) {
			state = stateName;
		}
	}

	public class AudioSource : Behaviour {
		public AudioClip clip;
		public float pitch = 1f;
		public bool mute;
		public bool isPlaying;

		/// <summary>
		/// Every clip played as a one-shot, in order.
		/// </summary>
		public List<AudioClip> played = new List<AudioClip>();

		public void Play() {
			isPlaying = true;
		}

		public void PlayOneShot(AudioClip clip) {
			played.Add(clip);
		}

		public void PlayOneShot(AudioClip clip, float volumeScale) {
			played.Add(clip);
		}
	}

	/// <summary>
	/// AddForce acts as a force over one fixed step; gravity pulls while it is not kinematic.
	/// </summary>
	public class Rigidbody2D : Component {
		public Vector2 velocity;
		public float mass = 1f;
		public float gravityScale = 1f;
		public bool isKinematic;

		public void AddForce(Vector2 force) {
			velocity = velocity + force * (Time.fixedDeltaTime / mass);
		}

		internal void Simulate() {
			if(isKinematic || !gameObject.activeInHierarchy) return;
			velocity = velocity + new Vector2(0f, -9.81f * gravityScale * Time.fixedDeltaTime);
			transform.localPosition += (Vector3)(velocity * Time.fixedDeltaTime);
		}
	}
}

namespace UnityEngine.UI {
	using System;

	public class Graphic : Behaviour {
		public Color color = Color.white;
	}

	public class Text : Graphic {
		public string text = "";
	}

	public class Image : Graphic {
		float m_fFill = 1f;
		public Sprite sprite;

		public float fillAmount { get { return m_fFill; } set { m_fFill = Math.Max(0f, Math.Min(1f, value)); } }
	}

	public class Button : Behaviour {
		public bool interactable = true;
	}

	public class ScrollRect : Behaviour {
		public RectTransform content;
	}
}

namespace UnityEngine.SceneManagement {
	public struct Scene {
		public string name;
	}

	/// <summary>
	/// The host registers a builder for each scene. LoadScene takes effect at the end of the frame:
	/// the scene's objects go, but for those kept by DontDestroyOnLoad, and the builder makes the
	/// new ones, which then wake in the order they were made.
	/// </summary>
	public static class SceneManager {
		static Dictionary<string, System.Action> m_dicBuilder = new Dictionary<string, System.Action>();
		static string m_sActive = "";
		static string m_sPending;

		public static void Register(string sceneName, System.Action builder) {
			m_dicBuilder[sceneName] = builder;
		}

		public static Scene GetActiveScene() {
			return new Scene { name = m_sActive };
		}

		public static void LoadScene(string sceneName) {
			if(!m_dicBuilder.ContainsKey(sceneName)) {
				Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings.");
				return;
			}
			m_sPending = sceneName;
		}

		internal static void LoadPending() {
			if(m_sPending == null) return;
			string sScene = m_sPending;
			m_sPending = null;
			foreach(GameObject go in Engine.m_listObject.ToArray()) {
				if(go.transform.parent == null && !go.m_bKeep) go.DestroyTree();
			}
			int nFirst = Engine.m_listObject.Count;
			m_sActive = sScene;
			Engine.m_bLoading = true;
			try {
				m_dicBuilder[sScene]();
			} finally {
				Engine.m_bLoading = false;
			}
			Engine.WakeAll(Engine.m_listObject.GetRange(nFirst, Engine.m_listObject.Count - nFirst));
		}
	}
}
