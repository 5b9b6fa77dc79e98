// A stand-in for the Unity engine, written for this project: device input.
// The host sets keys, mouse, touches and acceleration (SetKey, mousePosition, SetTouch, EndTouch, ...);
// each frame takes that state once, so scripts see it frame by frame.
using System;
using System.Collections.Generic;

namespace UnityEngine;

public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

public struct Touch
{
	public int fingerId { get; internal set; }
	public Vector2 position { get; internal set; }
	public Vector2 deltaPosition { get; internal set; }
	public float deltaTime { get; internal set; }
	public int tapCount { get; internal set; }
	public TouchPhase phase { get; internal set; }
}

/// <summary>
/// Only Z is defined in this stub, while Unity's KeyCode has a member for every key, mouse button
/// and joystick button.
/// </summary>
public enum KeyCode { Z }

public static class Input
{
	sealed class Finger
	{
		public int id;
		public Vector2 position, lastPosition;
		public bool seen, ended, endReported;
	}

	sealed class VirtualAxis
	{
		public string[] negative, positive;
		public VirtualAxis(string[] negative, params string[] positive) { this.negative = negative; this.positive = positive; }
	}

	static readonly Dictionary<string, VirtualAxis> axes = new Dictionary<string, VirtualAxis>
	{
		["Horizontal"] = new VirtualAxis(new[] { "left", "a" }, "right", "d"),
		["Vertical"] = new VirtualAxis(new[] { "down", "s" }, "up", "w"),
		["Fire1"] = new VirtualAxis(new string[0], "left ctrl", "mouse 0"),
		["Fire2"] = new VirtualAxis(new string[0], "left alt", "mouse 1"),
		["Fire3"] = new VirtualAxis(new string[0], "left shift", "mouse 2"),
		["Jump"] = new VirtualAxis(new string[0], "space"),
		["Mouse X"] = new VirtualAxis(new string[0]),
		["Mouse Y"] = new VirtualAxis(new string[0]),
	};

	static readonly HashSet<string> hostKeys = new HashSet<string>();
	static HashSet<string> keys = new HashSet<string>(), lastKeys = new HashSet<string>();
	static readonly List<Finger> fingers = new List<Finger>();
	static Touch[] frameTouches = new Touch[0];
	static Vector3 lastMouse;
	static Vector2 mouseDelta;
	static bool mouseSeen;

	public static Vector3 mousePosition { get; set; }
	public static Vector3 acceleration { get; set; }
	public static bool multiTouchEnabled { get; internal set; } = true;

	// Holds (true) or releases (false) a key or mouse button by its name ("space", "left ctrl", "mouse 0", ...).
	public static void SetKey(string unityName, bool held)
	{
		if (held) hostKeys.Add(unityName.ToLowerInvariant());
		else hostKeys.Remove(unityName.ToLowerInvariant());
	}

	// Puts a finger down, or moves it.
	public static void SetTouch(int fingerId, Vector2 position)
	{
		Finger f = fingers.Find(g => g.id == fingerId);
		if (f == null || f.endReported)
		{
			fingers.Remove(f);
			fingers.Add(new Finger { id = fingerId, position = position });
			return;
		}
		f.position = position;
		f.ended = false;
	}

	// Lifts a finger: Ended on the next frame, gone the frame after.
	public static void EndTouch(int fingerId)
	{
		Finger f = fingers.Find(g => g.id == fingerId);
		if (f != null) f.ended = true;
	}

	/// <summary>
	/// A key name the stub doesn't know reads as not held here, while Unity throws an
	/// ArgumentException for an unknown key name.
	/// </summary>
	public static bool GetKey(string name) => keys.Contains(name.ToLowerInvariant());
	public static bool GetKeyDown(string name) { string k = name.ToLowerInvariant(); return keys.Contains(k) && !lastKeys.Contains(k); }
	public static bool GetKeyUp(string name) { string k = name.ToLowerInvariant(); return !keys.Contains(k) && lastKeys.Contains(k); }
	public static bool GetKey(KeyCode key) => GetKey(key.ToString());

	public static bool GetMouseButton(int button) => GetKey("mouse " + button);
	public static bool GetMouseButtonDown(int button) => GetKeyDown("mouse " + button);
	public static bool GetMouseButtonUp(int button) => GetKeyUp("mouse " + button);

	public static float GetAxis(string axisName)
	{
		VirtualAxis a = Axis(axisName);
		if (axisName == "Mouse X") return mouseDelta.x;
		if (axisName == "Mouse Y") return mouseDelta.y;
		// Keyboard axes jump straight to -1, 0 or 1 in this stub, while Unity's default Horizontal
		// and Vertical ramp towards those values through their sensitivity and gravity.
		return (AnyHeld(a.positive) ? 1 : 0) - (AnyHeld(a.negative) ? 1 : 0);
	}

	public static bool GetButton(string buttonName)
	{
		VirtualAxis a = Axis(buttonName);
		return AnyHeld(a.positive) || AnyHeld(a.negative);
	}

	public static int touchCount => frameTouches.Length;
	public static Touch[] touches => (Touch[])frameTouches.Clone();
	public static Touch GetTouch(int index) => frameTouches[index];

	static VirtualAxis Axis(string name)
	{
		if (name == null || !axes.TryGetValue(name, out VirtualAxis a)) throw new UnityException("Input axis " + name + " is not set up.");
		return a;
	}

	static bool AnyHeld(string[] names)
	{
		foreach (string n in names)
			if (keys.Contains(n)) return true;
		return false;
	}

	// Called by the frame: takes what the host set since the last frame.
	internal static void BeginFrame()
	{
		lastKeys = keys;
		keys = new HashSet<string>(hostKeys);

		Vector3 m = mousePosition;
		mouseDelta = mouseSeen ? new Vector2((m.x - lastMouse.x) * 0.1f, (m.y - lastMouse.y) * 0.1f) : Vector2.zero;
		lastMouse = m;
		mouseSeen = true;

		fingers.RemoveAll(f => f.endReported);
		List<Touch> list = new List<Touch>();
		foreach (Finger f in fingers)
		{
			TouchPhase phase;
			if (f.ended) { phase = TouchPhase.Ended; f.endReported = true; }
			else if (!f.seen) phase = TouchPhase.Began;
			else if (f.position != f.lastPosition) phase = TouchPhase.Moved;
			else phase = TouchPhase.Stationary;
			Vector2 delta = f.seen ? f.position - f.lastPosition : Vector2.zero;
			// tapCount is fixed at 1 in this stub, while Unity counts quick successive taps.
			list.Add(new Touch { fingerId = f.id, position = f.position, deltaPosition = delta, deltaTime = Time.deltaTime, tapCount = 1, phase = phase });
			f.seen = true;
			f.lastPosition = f.position;
		}
		frameTouches = list.ToArray();
	}

	internal static void Reset()
	{
		hostKeys.Clear();
		keys = new HashSet<string>();
		lastKeys = new HashSet<string>();
		fingers.Clear();
		frameTouches = new Touch[0];
		mousePosition = Vector3.zero;
		acceleration = Vector3.zero;
		multiTouchEnabled = true;
		lastMouse = Vector3.zero;
		mouseDelta = Vector2.zero;
		mouseSeen = false;
	}
}
