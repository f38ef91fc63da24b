// Stand-in for the Unity engine (not Unity itself): the components the scripts use. What would be
// seen or heard is printed.
namespace UnityEngine {
	public class Renderer : Component {
		public bool enabled = true;
		public Material material = new Material("Default");
	}

	public class Material : Object {
		public Color color = Color.white;

		public Material(string name) {
			this.name = name;
		}

		public void SetColor(string property, Color value) {
			color = value;
		}
	}

	public enum RigidbodyConstraints { None = 0, FreezeAll = 126 }

	/// <summary>Sleeps until a force or a hit wakes it; see Engine.Physics for the step.</summary>
	public class Rigidbody : Component {
		public float mass = 1;
		public bool useGravity = true;
		public RigidbodyConstraints constraints;
		public Vector3 velocity;
		internal bool sleeping = true;
		internal Vector3 force;

		public void AddForce(Vector3 f) {
			force = force + f;
			sleeping = false;
		}
	}

	/// <summary>A box: the transform's position is its centre and its localScale its size.</summary>
	public class Collider : Component {
		public bool enabled = true;
	}

	public class MeshCollider : Collider {
		public Mesh sharedMesh;
	}

	public class Collision {
		public GameObject gameObject;
		public Vector3 relativeVelocity;
	}

	public class Camera : Behaviour {
		public float fieldOfView = 60;

		public static Camera mainCamera {
			get {
				GameObject o = GameObject.FindGameObjectWithTag("MainCamera");
				return o == null ? null : o.GetComponent<Camera>();
			}
		}
	}

	public class GUIText : Behaviour {
		public string text = "";
		public int fontSize;
	}

	public class GUITexture : Behaviour {
		public Texture texture;
		public Rect pixelInset;
	}

	public class ParticleSystem : Component {
		public void Play() {
			Engine.Print("particles " + name);
		}
	}

	public class Animation : Behaviour {
		public bool Play(string clip) {
			Engine.Print("animation " + name + " " + clip);
			return true;
		}
	}

	public class AudioSource : Behaviour {
		public AudioClip clip;
		public float volume = 1;
		public float pitch = 1;

		public void Play() {
			Engine.Print("sound " + clip.name);
		}
	}

	/// <summary>Unity's halo; the scripts reach it only by its type name.</summary>
	public class Halo : Behaviour {
	}
}
