// A plain stand-in for the Unity engine: game objects and the components the scripts use.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		/// <summary>
		/// Destroying a component does nothing here, unlike Unity, which removes that component.
		/// Removal here is also immediate, where Unity waits until the end of the current frame.
		/// </summary>
		public static void Destroy(Object obj) { Engine.objects.Remove(obj as GameObject); } // its components and coroutines go with it
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public Transform transform;
		internal List<Component> components = new();
		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}
		public T AddComponent<T>() where T : Component, new()
		{
			var component = new T { gameObject = this };
			components.Add(component);
			return component;
		}
		public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();
		public Rigidbody rigidbody => GetComponent<Rigidbody>();
		public Renderer renderer => GetComponent<Renderer>();
		public void SendMessage(string methodName, object value = null)
		{
			foreach (var behaviour in components.OfType<MonoBehaviour>().ToArray())
				Engine.Send(behaviour, methodName, value);
		}
		public static GameObject Find(string name) => Engine.objects.Find(o => o.name == name);
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public Rigidbody rigidbody => gameObject.rigidbody;
		public string tag => gameObject.tag;
	}

	public class Behaviour : Component { public bool enabled = true; }

	public class MonoBehaviour : Behaviour
	{
		internal bool started;
		public static void print(object message) { Console.Error.WriteLine(message); } // the engine's log
		public void StartCoroutine(IEnumerator routine) { Engine.Resume(this, routine); }
	}

	public class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		public Matrix4x4 localToWorldMatrix => new Matrix4x4 { rotation = rotation, position = position };
		public void LookAt(Vector3 worldPosition, Vector3 worldUp)
		{
			Vector3 forward = Vector3.Normalize(worldPosition - position);
			Vector3 right = Vector3.Normalize(Vector3.Cross(worldUp, forward));
			rotation = new Quaternion(right, Vector3.Cross(forward, right), forward);
		}
	}

	public class Camera : Behaviour
	{
		/// <summary>
		/// Any object with a Camera counts here, while Unity's Camera.main takes the first enabled
		/// camera tagged MainCamera.
		/// </summary>
		public static Camera main => Engine.objects.Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null);
	}

	public enum ForceMode { Force }

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public float mass = 1f;
		public bool useGravity = true;
		internal HashSet<Collider> touching = new(); // triggers it overlaps
		public void AddForce(Vector3 force, ForceMode mode) { velocity = velocity + force * (0.02f / mass); }
	}

	public class Collider : Component // a box round the object's position
	{
		public bool isTrigger;
		public Vector3 size = new Vector3(1f, 1f, 1f);
		internal Vector3 min => transform.position - 0.5f * size;
		internal Vector3 max => transform.position + 0.5f * size;
		internal bool Overlaps(Collider o) => min.x < o.max.x && o.min.x < max.x && min.y < o.max.y && o.min.y < max.y && min.z < o.max.z && o.min.z < max.z;
	}

	public class Texture : Object { }
	public class Texture2D : Texture { }
	public class Font : Object { }

	public class Material : Object
	{
		Dictionary<string, Texture> textures = new();
		public void SetTexture(string propertyName, Texture texture) { textures[propertyName] = texture; }
		public Texture GetTexture(string propertyName) => textures[propertyName];
	}

	public class Renderer : Component { public Material material = new Material(); }
	public class GUITexture : Behaviour { public Texture texture; }
}
