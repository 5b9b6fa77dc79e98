using UnityEngine;

/// <summary>
/// Tells each stroke of a touch or mouse button apart as a tap or a swipe (by its longer side)
/// and logs it with where it started and ended.
/// </summary>
public static class Gesture
{
	// A stroke that never gets this far (pixels) from its start is a tap.
	static float tapDistance = 20;

	static string[] inputNames = { "touch", "mouse 1", "mouse 2" };
	static Vector2[] starts = new Vector2[3];
	static float[] farthest = new float[3];

	public static void OnTouchDown(Vector2 position) { Down(0, position); }
	public static void OnTouch(Vector2 position) { Move(0, position); }
	public static void OnTouchUp(Vector2 position) { Up(0, position); }

	public static void OnMouse1Down(Vector3 position) { Down(1, position); }
	public static void OnMouse1(Vector3 position) { Move(1, position); }
	public static void OnMouse1Up(Vector3 position) { Up(1, position); }

	public static void OnMouse2Down(Vector3 position) { Down(2, position); }
	public static void OnMouse2(Vector3 position) { Move(2, position); }
	public static void OnMouse2Up(Vector3 position) { Up(2, position); }

	static void Down(int input, Vector2 position)
	{
		starts[input] = position;
		farthest[input] = 0;
	}

	static void Move(int input, Vector2 position)
	{
		farthest[input] = Mathf.Max(farthest[input], (position - starts[input]).magnitude);
	}

	static void Up(int input, Vector2 position)
	{
		Move(input, position);
		Vector2 stroke = position - starts[input];
		string gesture;
		if (farthest[input] < tapDistance)
			gesture = "tap";
		else if (Mathf.Abs(stroke.x) >= Mathf.Abs(stroke.y))
			gesture = stroke.x > 0 ? "swipe right" : "swipe left";
		else
			gesture = stroke.y > 0 ? "swipe up" : "swipe down";
		Debug.Log(inputNames[input] + ": " + gesture + " from " + starts[input] + " to " + position);
	}
}
