// A stand-in for the Unity engine, written for this project: objects, components, game objects, transforms.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine;

public class Object
{
	string objectName = string.Empty;

	public virtual string name { get => objectName; set => objectName = value; }

	// A Component copies its whole GameObject and returns its counterpart; other Objects are copied member-wise.
	public static Object Instantiate(Object original)
	{
		if (original is null) throw new ArgumentException("The Object to instantiate is null.");
		if (original is GameObject go) return go.CloneTree(null);
		if (original is Component c)
		{
			GameObject copy = c.gameObject.CloneTree(null);
			return copy.components[c.gameObject.components.IndexOf(c)];
		}
		Object o = (Object)original.MemberwiseClone();
		o.objectName = original.name + "(Clone)";
		return o;
	}

	public static implicit operator bool(Object o) => o is not null;
	/// <summary>
	/// Compares references only, while Unity's == also reports an object destroyed on the native
	/// side as equal to null.
	/// </summary>
	public static bool operator ==(Object a, Object b) => ReferenceEquals(a, b);
	public static bool operator !=(Object a, Object b) => !ReferenceEquals(a, b);
	public override bool Equals(object other) => ReferenceEquals(this, other);
	public override int GetHashCode() => base.GetHashCode();
}

public class Component : Object
{
	internal bool awoken, started;

	public GameObject gameObject { get; internal set; }
	public Transform transform => gameObject.transform;
	public override string name { get => gameObject != null ? gameObject.name : base.name; set { if (gameObject != null) gameObject.name = value; else base.name = value; } }

	public Rigidbody rigidbody => GetComponent<Rigidbody>();
	public AudioSource audio => GetComponent<AudioSource>();
	public GUITexture guiTexture => GetComponent<GUITexture>();

	public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();

	internal Component CloneTo(GameObject owner)
	{
		// MemberwiseClone leaves any array or list a script holds shared with the original, while
		// Unity's Instantiate gives the copy its own copies of serialized fields.
		Component c = (Component)MemberwiseClone();
		c.gameObject = owner;
		c.awoken = c.started = false;
		c.OnCloned();
		return c;
	}

	internal virtual void OnCloned() { }
}

public class MonoBehaviour : Component
{
}

public class GameObject : Object
{
	internal readonly List<Component> components = new List<Component>();
	internal bool active = true;
	static readonly Dictionary<string, Type> typesByName = new Dictionary<string, Type>();

	public GameObject(string name)
	{
		this.name = name;
		transform = new Transform { gameObject = this };
		components.Add(transform);
		Engine.Register(this);
	}

	public Transform transform { get; }
	public bool activeSelf => active;
	/// <summary>
	/// Only sets the flag, while Unity's SetActive also sends OnEnable or OnDisable and, on the
	/// first activation, runs Awake at once; here Awake waits for the next frame.
	/// </summary>
	public void SetActive(bool value) => active = value;

	/// <summary>
	/// Internal here, while Unity's activeInHierarchy is public.
	/// </summary>
	internal bool activeInHierarchy
	{
		get
		{
			for (Transform t = transform; t != null; t = t.parent)
				if (!t.gameObject.active) return false;
			return true;
		}
	}

	public Rigidbody rigidbody => GetComponent<Rigidbody>();
	public GUIText guiText => GetComponent<GUIText>();
	public GUITexture guiTexture => GetComponent<GUITexture>();

	public T GetComponent<T>() where T : Component
	{
		foreach (Component c in components)
			if (c is T t) return t;
		return null;
	}

	public T[] GetComponents<T>() where T : Component
	{
		List<T> found = new List<T>();
		foreach (Component c in components)
			if (c is T t) found.Add(t);
		return found.ToArray();
	}

	// Matches the component's class name or the name of one of its base classes.
	public Component GetComponent(string type)
	{
		foreach (Component c in components)
			for (Type t = c.GetType(); t != typeof(Object); t = t.BaseType)
				if (t.Name == type) return c;
		return null;
	}

	public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

	public Component AddComponent(string className)
	{
		Type type = FindComponentType(className);
		if (type == null)
		{
			Debug.LogError("AddComponent: no component class named " + className);
			return null;
		}
		return AddComponent(type);
	}

	Component AddComponent(Type type)
	{
		if (type == typeof(Transform)) return transform;
		Component c = (Component)Activator.CreateInstance(type, true);
		c.gameObject = this;
		components.Add(c);
		Engine.Wake(c);
		return c;
	}

	static Type FindComponentType(string className)
	{
		if (typesByName.TryGetValue(className, out Type cached)) return cached;
		List<Assembly> assemblies = new List<Assembly> { typeof(Component).Assembly };
		assemblies.AddRange(AppDomain.CurrentDomain.GetAssemblies());
		foreach (Assembly a in assemblies)
		{
			Type[] types;
			try { types = a.GetTypes(); }
			catch (ReflectionTypeLoadException e) { types = e.Types; }
			foreach (Type t in types)
				if (t != null && (t.Name == className || t.FullName == className) && typeof(Component).IsAssignableFrom(t) && !t.IsAbstract)
					return typesByName[className] = t;
		}
		return null;
	}

	// Active objects only, first in creation order.
	public static GameObject Find(string name)
	{
		// Compares the whole name, while Unity's Find also takes a path with '/' to search down a
		// hierarchy.
		foreach (GameObject go in Engine.objects)
			if (go.name == name && go.activeInHierarchy) return go;
		return null;
	}

	internal GameObject CloneTree(Transform parent)
	{
		GameObject copy = new GameObject(parent == null ? name + "(Clone)" : name);
		copy.active = active;
		if (parent == null)
		{
			copy.transform.position = transform.position;
			copy.transform.rotation = transform.rotation;
		}
		else
		{
			copy.transform.SetParentRaw(parent);
			copy.transform.localPosition = transform.localPosition;
			copy.transform.localRotation = transform.localRotation;
		}
		copy.transform.localScale = transform.localScale;
		foreach (Component c in components)
			if (c is not Transform) copy.components.Add(c.CloneTo(copy));
		for (int i = 0; i < transform.childCount; i++)
			transform.GetChild(i).gameObject.CloneTree(copy.transform);
		return copy;
	}
}

public class Transform : Component
{
	Vector3 localPos;
	Quaternion localRot = Quaternion.identity;
	Vector3 localScl = Vector3.one;
	Transform parentTransform;
	readonly List<Transform> children = new List<Transform>();

	internal Transform() { }

	public Vector3 localPosition { get => localPos; set => localPos = value; }
	public Quaternion localRotation { get => localRot; set => localRot = value; }
	public Vector3 localScale { get => localScl; set => localScl = value; }
	public Vector3 localEulerAngles { get => localRot.eulerAngles; set => localRot = Quaternion.Euler(value); }

	public Vector3 position
	{
		get => parentTransform == null ? localPos : parentTransform.TransformPoint(localPos);
		set => localPos = parentTransform == null ? value : parentTransform.InverseTransformPoint(value);
	}

	public Quaternion rotation
	{
		get => parentTransform == null ? localRot : parentTransform.rotation * localRot;
		set => localRot = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value;
	}

	public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }

	public Vector3 forward => rotation * Vector3.forward;
	public Vector3 right => rotation * Vector3.right;
	public Vector3 up => rotation * Vector3.up;

	// Setting the parent keeps the world position and rotation (and the scale where no rotation is between).
	public Transform parent
	{
		get => parentTransform;
		set
		{
			if (ReferenceEquals(value, parentTransform)) return;
			for (Transform t = value; t != null; t = t.parentTransform)
				if (ReferenceEquals(t, this)) return;
			Vector3 p = position;
			Quaternion r = rotation;
			Vector3 s = lossyScale;
			SetParentRaw(value);
			position = p;
			rotation = r;
			Vector3 ps = value == null ? Vector3.one : value.lossyScale;
			localScl = new Vector3(s.x / ps.x, s.y / ps.y, s.z / ps.z);
		}
	}

	public int childCount => children.Count;
	public Transform GetChild(int index) => children[index];

	public Vector3 TransformPoint(Vector3 p)
	{
		Vector3 v = localPos + localRot * Vector3.Scale(localScl, p);
		return parentTransform == null ? v : parentTransform.TransformPoint(v);
	}

	public Vector3 InverseTransformPoint(Vector3 p)
	{
		if (parentTransform != null) p = parentTransform.InverseTransformPoint(p);
		Vector3 v = Quaternion.Inverse(localRot) * (p - localPos);
		return new Vector3(v.x / localScl.x, v.y / localScl.y, v.z / localScl.z);
	}

	public Vector3 TransformDirection(Vector3 d) => rotation * d;
	public Vector3 InverseTransformDirection(Vector3 d) => Quaternion.Inverse(rotation) * d;

	/// <summary>
	/// Private in this stub, while Unity exposes lossyScale publicly.
	/// </summary>
	Vector3 lossyScale => parentTransform == null ? localScl : Vector3.Scale(parentTransform.lossyScale, localScl);

	internal void SetParentRaw(Transform value)
	{
		parentTransform?.children.Remove(this);
		parentTransform = value;
		value?.children.Add(this);
	}
}

[AttributeUsage(AttributeTargets.Field)]
public sealed class HideInInspector : Attribute
{
}

public class UnityException : Exception
{
	public UnityException(string message) : base(message) { }
}
