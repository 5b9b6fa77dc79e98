// A stand-in for the Unity engine, written for this project: the player loop, driven by the host.
// A frame: time advances one fixed step; input takes the host's device state; GUI records are cleared;
// then, for components on active objects: Awake (once; adding a script to an active object runs it at once),
// Start (once), FixedUpdate, rigid body steps, Update, OnGUI.
// Messages are the scripts' parameterless methods of those names, found by reflection. Components added
// during a frame join from the next frame. An exception in a message is printed ("Error: ...") and the frame goes on.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Reflection;

namespace UnityEngine;

public static class Engine
{
	static readonly List<GameObject> all = new List<GameObject>();
	static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

	// Every GameObject, in creation order.
	public static IReadOnlyList<GameObject> objects { get; } = new ReadOnlyCollection<GameObject>(all);

	internal static void Register(GameObject go) => all.Add(go);

	// Forgets every object and puts time, input, screen, GUI and application state back to their defaults
	// (Application.isEditor, the host's setting, stays); then reloads the scripts' static state, as
	// entering play mode does.
	public static void Reset()
	{
		all.Clear();
		Time.time = Time.deltaTime = Time.realtimeSinceStartup = 0;
		Time.frameCount = 0;
		Input.Reset();
		GUI.BeginFrame();
		Screen.width = 800;
		Screen.height = 600;
		Screen.lockCursor = false;
		Application.quitRequested = false;
		foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
			if (assembly.GetName().Name == "Assembly-CSharp")
				foreach (Type t in assembly.GetTypes())
				{
					if (t.ContainsGenericParameters) continue;
					foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (!f.IsLiteral && !f.IsInitOnly) f.SetValue(null, null);
					if (t.TypeInitializer != null) unsafe { ((delegate*<void>)t.TypeInitializer.MethodHandle.GetFunctionPointer())(); }
				}
	}

	public static void RunFrames(int n)
	{
		for (int i = 0; i < n; i++) RunFrame();
	}

	public static void RunFrame()
	{
		float dt = Time.fixedDeltaTime;
		Time.frameCount++;
		Time.time += dt;
		Time.deltaTime = dt;
		Time.realtimeSinceStartup += dt;
		Input.BeginFrame();
		GUI.BeginFrame();

		List<Component> frame = new List<Component>();
		foreach (GameObject go in all.ToArray()) frame.AddRange(go.components);

		foreach (Component c in frame) Wake(c);
		foreach (Component c in frame)
			if (c is MonoBehaviour && c.awoken && !c.started && Live(c))
			{
				c.started = true;
				Send(c, "Start");
			}
		SendAll(frame, "FixedUpdate");
		foreach (Component c in frame)
			if (c is Rigidbody rb && Live(c)) rb.Integrate(dt);
		SendAll(frame, "Update");
		SendAll(frame, "OnGUI");
	}

	// Awake, once, for a script on an active object.
	internal static void Wake(Component c)
	{
		if (c is MonoBehaviour && !c.awoken && Live(c))
		{
			c.awoken = true;
			Send(c, "Awake");
		}
	}

	static bool Live(Component c) => c.gameObject != null && c.gameObject.activeInHierarchy;

	static void SendAll(List<Component> frame, string message)
	{
		foreach (Component c in frame)
			if (c is MonoBehaviour && c.started && Live(c))
			{
				if (message == "OnGUI") GUI.BeginOnGUI();
				Send(c, message);
			}
	}

	static void Send(Component c, string message)
	{
		MethodInfo m = Find(c.GetType(), message);
		if (m == null) return;
		try
		{
			m.Invoke(c, null);
		}
		catch (TargetInvocationException e) when (e.InnerException != null)
		{
			Console.Out.WriteLine("Error: " + e.InnerException.GetType().FullName + ": " + e.InnerException.Message + " (in " + c.GetType().Name + "." + message + ")");
		}
	}

	static MethodInfo Find(Type type, string message)
	{
		if (messages.TryGetValue((type, message), out MethodInfo cached)) return cached;
		MethodInfo found = null;
		for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			found = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
		messages[(type, message)] = found;
		return found;
	}
}
