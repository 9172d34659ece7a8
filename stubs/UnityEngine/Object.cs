// Stand-in for Unity's object model (UnityEngine.Object, GameObject, Component, Behaviour,
// MonoBehaviour, Transform). Unity hosts the game and is not on these machines: this is a plain
// replacement with the members that the game's scripts and the example host call.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		string objectName;
		internal bool destroyed;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		// Unity's objects compare equal to null once destroyed.
		static bool Dead(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
		public static implicit operator bool(Object o) { return !Dead(o); }
		public static bool operator ==(Object a, Object b) { return Dead(a) ? Dead(b) : ReferenceEquals(a, b); }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object other) { return other is Object o ? this == o : other == null && destroyed; }
		public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }
		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		/// <summary>Takes effect at the end of the frame.</summary>
		public static void Destroy(Object obj) { Host.doomed.Add(obj); }

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			// Only GameObjects can be cloned here; any other Object fails the cast and throws,
			// while Unity also clones components.
			return Host.Clone((GameObject)original, position, rotation);
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelf = true;
		internal bool prefab;
		/// <summary>
		/// Any string is accepted as a tag here; Unity throws when a tag not defined in the project
		/// is set.
		/// </summary>
		public string tag = "Untagged";
		public Transform transform { get; private set; }

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Host.objects.Add(this);
		}

		public bool activeInHierarchy
		{
			get { return activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			activeSelf = value;
			if (value) foreach (var go in Host.objects.ToArray()) if (go.IsUnder(this)) Host.Wake(go);
		}

		internal bool IsUnder(GameObject root)
		{
			for (var t = transform; t != null; t = t.parent) if (t.gameObject == root) return true;
			return false;
		}

		public T AddComponent<T>() where T : Component, new()
		{
			var c = new T();
			c.owner = this;
			components.Add(c);
			if (c is MonoBehaviour b) { Host.FillSerialized(b); Host.Wake(this); }
			return c;
		}

		public T GetComponent<T>() where T : Component { return components.OfType<T>().FirstOrDefault(); }
		public Component GetComponent(string type) { return components.FirstOrDefault(c => c.GetType().Name == type); }

		public Component GetComponentInChildren(System.Type type)
		{
			// The object itself is searched even when inactive, and its descendants come in
			// Host.objects order rather than Unity's depth-first order.
			return Host.objects.Where(go => go.activeInHierarchy && go.IsUnder(this)).Prepend(this)
				.SelectMany(go => go.components).FirstOrDefault(type.IsInstanceOfType);
		}

		public bool CompareTag(string value) { return tag == value; }

		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public ParticleEmitter particleEmitter { get { return GetComponent<ParticleEmitter>(); } }

		/// <summary>Active scene objects only, as in Unity.</summary>
		public static GameObject Find(string name) { return Host.Live().FirstOrDefault(go => go.name == name); }
		public static GameObject FindGameObjectWithTag(string tag) { return Host.Live().FirstOrDefault(go => go.tag == tag); }
		public static GameObject[] FindGameObjectsWithTag(string tag) { return Host.Live().Where(go => go.tag == tag).ToArray(); }
	}

	public class Component : Object
	{
		internal GameObject owner;

		public GameObject gameObject { get { return owner; } }
		public Transform transform { get { return owner.transform; } }
		public override string name { get { return owner.name; } set { owner.name = value; } }
		public string tag { get { return owner.tag; } set { owner.tag = value; } }
		public Component GetComponent(string type) { return owner.GetComponent(type); }
		public T GetComponent<T>() where T : Component { return owner.GetComponent<T>(); }

		public Rigidbody rigidbody { get { return owner.rigidbody; } }
		public Renderer renderer { get { return owner.renderer; } }
		public AudioSource audio { get { return owner.audio; } }
		public Animation animation { get { return owner.GetComponent<Animation>(); } }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		public static void print(object message) { Debug.Log(message); }

		/// <summary>Calls the method after that many seconds of scaled time.</summary>
		public void Invoke(string methodName, float time) { Host.invokes.Add(new Host.Pending(this, methodName, Time.time + time)); }

		public void StartCoroutine(IEnumerator routine) { Host.StartCoroutine(this, routine); }
		public void StartCoroutine(string methodName) { StartCoroutine((IEnumerator)Host.Call(this, methodName)); }
	}

	public class Transform : Component
	{
		Vector3 localPos;
		Quaternion localRot = Quaternion.identity;
		Transform parentTransform;

		/// <summary>Set by the host to hang a part on its craft; the child keeps its world pose.</summary>
		public Transform parent
		{
			get { return parentTransform; }
			set { Vector3 p = position; Quaternion r = rotation; parentTransform = value; position = p; rotation = r; }
		}

		public Vector3 position
		{
			get { return parentTransform == null ? localPos : parentTransform.position + parentTransform.rotation * localPos; }
			set { localPos = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position); }
		}

		public Quaternion rotation
		{
			get { return parentTransform == null ? localRot : parentTransform.rotation * localRot; }
			set { localRot = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
		}

		public Vector3 forward { get { return rotation * Vector3.forward; } set { rotation = Quaternion.LookRotation(value); } }
		public Vector3 up { get { return rotation * Vector3.up; } }

		public void Translate(float x, float y, float z) { position += rotation * new Vector3(x, y, z); }
		public void Rotate(float x, float y, float z) { localRot = localRot * Quaternion.Euler(x, y, z); }
		public void Rotate(Vector3 eulerAngles) { Rotate(eulerAngles.x, eulerAngles.y, eulerAngles.z); }
		public Vector3 TransformDirection(Vector3 direction) { return rotation * direction; }
	}
}
