// A stand-in for the Unity engine, written for this project: Time, Screen, Application, Debug and the immediate-mode GUI.
// GUI controls are not drawn; each call is recorded in GUI.controls (the last frame's controls) for the host to show.
using System;
using System.Collections.Generic;

namespace UnityEngine;

public static class Time
{
	public static float time { get; internal set; }
	public static float deltaTime { get; internal set; }
	public static float fixedDeltaTime => 0.02f;
	public static float realtimeSinceStartup { get; internal set; }
	public static int frameCount { get; internal set; }
}

public static class Screen
{
	public static int width { get; internal set; } = 800;
	public static int height { get; internal set; } = 600;
	public static bool lockCursor { get; set; }
}

public static class Application
{
	public static bool isEditor { get; set; }
	public static bool quitRequested { get; internal set; }

	public static void Quit()
	{
		Console.Out.WriteLine("Application.Quit");
		quitRequested = true;
	}
}

public static class Debug
{
	public static void Log(object message) => Console.Out.WriteLine(message);
	public static void LogError(object message) => Console.Out.WriteLine("Error: " + message);
}

public static class GUI
{
	public sealed class Control
	{
		public string kind;
		public Rect rect;
		public string text;
	}

	struct Area
	{
		public Vector2 offset;
		public Rect clip;
	}

	public static readonly List<Control> controls = new List<Control>();
	static readonly Stack<Area> areas = new Stack<Area>();
	static readonly Area screenArea = new Area { clip = new Rect(-1e9f, -1e9f, 2e9f, 2e9f) };

	// True on the frame mouse button 0 is released over the button (and inside its groups and scroll views).
	public static bool Button(Rect position, string text)
	{
		Rect r = Record("Button", position, text);
		if (!Input.GetMouseButtonUp(0)) return false;
		Vector2 mouse = new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y);
		return r.Contains(mouse) && Top.clip.Contains(mouse);
	}

	public static void Label(Rect position, string text) => Record("Label", position, text);
	public static void Box(Rect position, string text) => Record("Box", position, text);

	public static void BeginGroup(Rect position)
	{
		Rect r = Record("Group", position, string.Empty);
		areas.Push(new Area { offset = new Vector2(r.x, r.y), clip = Intersect(Top.clip, r) });
	}

	public static void EndGroup() => Pop();

	// The scroll position is returned unchanged: nothing scrolls unless the caller changes it.
	public static Vector2 BeginScrollView(Rect position, Vector2 scrollPosition, Rect viewRect)
	{
		Rect r = Record("ScrollView", position, string.Empty);
		areas.Push(new Area { offset = new Vector2(r.x - scrollPosition.x, r.y - scrollPosition.y), clip = Intersect(Top.clip, r) });
		return scrollPosition;
	}

	public static void EndScrollView() => Pop();

	static Area Top => areas.Count > 0 ? areas.Peek() : screenArea;

	static void Pop()
	{
		if (areas.Count > 0) areas.Pop();
	}

	static Rect Record(string kind, Rect position, string text)
	{
		Vector2 o = Top.offset;
		Rect r = new Rect(position.x + o.x, position.y + o.y, position.width, position.height);
		controls.Add(new Control { kind = kind, rect = r, text = text });
		return r;
	}

	static Rect Intersect(Rect a, Rect b)
	{
		float x = Math.Max(a.xMin, b.xMin), y = Math.Max(a.yMin, b.yMin);
		return new Rect(x, y, Math.Max(0, Math.Min(a.xMax, b.xMax) - x), Math.Max(0, Math.Min(a.yMax, b.yMax) - y));
	}

	internal static void BeginFrame()
	{
		controls.Clear();
		areas.Clear();
	}

	internal static void BeginOnGUI() => areas.Clear();
}
