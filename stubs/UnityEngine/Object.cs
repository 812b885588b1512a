// A stand-in for Unity's engine: objects, components and the scene that holds them.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		public virtual string name { get; set; }

		public static Object Instantiate(Object original)
		{
			GameObject src = (GameObject)original;
			GameObject obj = new GameObject(src.name + "(Clone)");
			obj.transform.localPosition = src.transform.localPosition;
			obj.transform.localScale = src.transform.localScale;
			obj.transform.localEulerAngles = src.transform.localEulerAngles;
			// Only the object's own components are copied, unlike Unity, whose Instantiate also
			// clones the children under it.
			foreach (Component c in src.components) {
				if (c is Transform) continue;
				Component copy = c.Copy();
				copy.gameObject = obj;
				obj.components.Add(copy);
			}
			return obj;
		}

		/// <summary>
		/// Removal is immediate and takes the children first, unlike Unity, where Destroy takes
		/// effect at the end of the frame.
		/// </summary>
		public static void Destroy(Object obj)
		{
			GameObject go = obj as GameObject;
			if (go == null) return;
			foreach (GameObject child in Scene.objects.FindAll(o => o.transform.parent == go.transform)) {
				Destroy(child);
			}
			Scene.objects.Remove(go);
		}
	}

	public class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		public Transform transform;

		public GameObject(string name) : this(name, true) { }

		internal GameObject(string name, bool inScene)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			if (inScene) Scene.objects.Add(this);
		}

		public static GameObject Find(string name)
		{
			return Scene.objects.Find(o => o.name == name);
		}

		public T GetComponent<T>() where T : class
		{
			foreach (Component c in components) {
				if (c is T t) return t;
			}
			return null;
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			return c;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;

		public Transform transform { get { return gameObject.transform; } }

		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public T GetComponent<T>() where T : class
		{
			return gameObject.GetComponent<T>();
		}

		internal virtual Component Copy()
		{
			return (Component)MemberwiseClone();
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
	}

	public class Transform : Component
	{
		public Transform parent;
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1f, 1f, 1f);
		public Vector3 localEulerAngles;

		// the parents' local positions added up (no rotation or scale)
		public Vector3 position
		{
			get {
				Vector3 p = localPosition;
				for (Transform t = parent; t != null; t = t.parent) {
					p = new Vector3(p.x + t.localPosition.x, p.y + t.localPosition.y, p.z + t.localPosition.z);
				}
				return p;
			}
		}
	}
}
