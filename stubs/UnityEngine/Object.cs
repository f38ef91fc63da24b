// Stand-in for the Unity engine (not Unity itself): objects, components and their lifecycle.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		private string objectName;
		internal bool destroyed;
		internal bool keepOnLoad;

		public virtual string name {
			get { return objectName; }
			set { objectName = value; }
		}

		public static void Destroy(Object obj) {
			Destroy(obj, 0);
		}

		public static void Destroy(Object obj, float t) {
			if (obj != null) {
				Engine.destroys.Add(new KeyValuePair<float, Object>(Time.time + t, obj));
			}
		}

		public static void DontDestroyOnLoad(Object obj) {
			if (obj != null) {
				obj.keepOnLoad = true;
			}
		}

		public static bool operator ==(Object a, Object b) {
			bool aNull = (object)a == null || a.destroyed;
			bool bNull = (object)b == null || b.destroyed;
			return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) {
			return !(a == b);
		}

		public override bool Equals(object other) {
			return other is Object o ? this == o : base.Equals(other);
		}

		public override int GetHashCode() {
			return base.GetHashCode();
		}
	}

	public class GameObject : Object {
		internal List<Component> components = new List<Component>();
		private bool active = true;

		public string tag = "Untagged";

		public GameObject(string name) {
			this.name = name;
			Engine.objects.Add(this);
			AddComponent<Transform>();
		}

		public Transform transform { get { return GetComponent<Transform>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public GUIText guiText { get { return GetComponent<GUIText>(); } }
		public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }
		public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }

		public bool activeInHierarchy {
			get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		/// <summary>
		/// Only the flag changes in this stub; Unity's SetActive also calls OnEnable or OnDisable
		/// on the object's components.
		/// </summary>
		public void SetActive(bool value) {
			active = value;
		}

		public T AddComponent<T>() where T : Component {
			return (T)AddComponent(typeof(T));
		}

		/// <summary>Builds the component (non-public constructors too); Awake runs at once unless a scene is being built.</summary>
		public Component AddComponent(Type type) {
			Component c = (Component)Activator.CreateInstance(type, true);
			c.gameObject = this;
			components.Add(c);
			if (Engine.building) {
				Engine.awaiting.Add(c);
			} else {
				Engine.Send(c, "Awake");
			}
			return c;
		}

		public T GetComponent<T>() where T : Component {
			return (T)components.FirstOrDefault(c => c is T);
		}

		public Component GetComponent(string type) {
			return components.FirstOrDefault(c => c.GetType().Name == type);
		}

		public static GameObject Find(string name) {
			// Names are compared whole here, while Unity's Find also takes a path through the
			// hierarchy separated by '/'.
			return Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
		}

		/// <summary>
		/// An unknown tag gives null in this stub; Unity throws for a tag that is not defined.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string tag) {
			return Engine.objects.FirstOrDefault(o => o.tag == tag && o.activeInHierarchy);
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }

		public override string name {
			get { return gameObject.name; }
			set { gameObject.name = value; }
		}

		public Transform transform { get { return gameObject.transform; } }
		public Renderer renderer { get { return gameObject.renderer; } }
		public Rigidbody rigidbody { get { return gameObject.rigidbody; } }
		public Collider collider { get { return gameObject.collider; } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public GUIText guiText { get { return gameObject.guiText; } }
		public GUITexture guiTexture { get { return gameObject.guiTexture; } }
		public ParticleSystem particleSystem { get { return gameObject.particleSystem; } }
		public Animation animation { get { return gameObject.animation; } }

		public T GetComponent<T>() where T : Component {
			return gameObject.GetComponent<T>();
		}

		public Component GetComponent(string type) {
			return gameObject.GetComponent(type);
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool started;
		internal List<IEnumerator> coroutines = new List<IEnumerator>();

		public Coroutine StartCoroutine(IEnumerator routine) {
			if (routine.MoveNext()) {
				coroutines.Add(routine);
			}
			return new Coroutine();
		}

		public void StopAllCoroutines() {
			coroutines.Clear();
		}

		public static void print(object message) {
			Debug.Log(message);
		}
	}

	/// <summary>World position is the parent's position plus localPosition; rotation is kept as Euler angles.</summary>
	public class Transform : Component {
		public Transform parent;
		public Vector3 localPosition;
		public Vector3 eulerAngles;
		public Vector3 localScale = Vector3.one;

		public Vector3 position {
			// Only the parent's position is added; Unity also applies the parent's rotation and
			// scale.
			get { return parent == null ? localPosition : parent.position + localPosition; }
			set { localPosition = parent == null ? value : value - parent.position; }
		}

		/// <summary>Turns the forward axis (z) towards the point, with no roll.</summary>
		public void LookAt(Vector3 target) {
			Vector3 d = target - position;
			double yaw = Math.Atan2(d.x, d.z) * 180 / Math.PI;
			double pitch = -Math.Atan2(d.y, Math.Sqrt(d.x * d.x + d.z * d.z)) * 180 / Math.PI;
			eulerAngles = new Vector3((float)((pitch + 360) % 360), (float)((yaw + 360) % 360), 0);
		}

		/// <summary>The point in this transform's axes: undoes the yaw (y), then the pitch (x), then the roll (z).</summary>
		public Vector3 InverseTransformPoint(Vector3 p) {
			// localScale is ignored here, while Unity's InverseTransformPoint also takes the scale
			// into account.
			Vector3 d = p - position;
			double y = -eulerAngles.y * Math.PI / 180, x = -eulerAngles.x * Math.PI / 180, z = -eulerAngles.z * Math.PI / 180;
			double x1 = d.x * Math.Cos(y) + d.z * Math.Sin(y), z1 = -d.x * Math.Sin(y) + d.z * Math.Cos(y);
			double y2 = d.y * Math.Cos(x) - z1 * Math.Sin(x), z2 = d.y * Math.Sin(x) + z1 * Math.Cos(x);
			double x3 = x1 * Math.Cos(z) - y2 * Math.Sin(z), y3 = x1 * Math.Sin(z) + y2 * Math.Cos(z);
			return new Vector3((float)x3, (float)y3, (float)z2);
		}
	}
}
