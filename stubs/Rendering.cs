// A stand-in for the Unity engine, written for this project: screen text and textures, lines, materials, cameras, audio.
// Nothing is drawn or heard. LineRenderer keeps its points for the host: GetPointCount() and GetPoint(i).
// PlayOneShot prints "Sound: <clip name>".
using System;

namespace UnityEngine;

public class GUIText : Component
{
	public string text { get; set; } = string.Empty;
}

public class GUITexture : Component
{
	public Rect pixelInset { get; set; }

	// The rect is transform.position (viewport units) times the screen size, plus pixelInset; y runs up from the bottom.
	public bool HitTest(Vector3 screenPosition)
	{
		Vector3 p = transform.position;
		Rect inset = pixelInset;
		Rect r = new Rect(p.x * Screen.width + inset.x, p.y * Screen.height + inset.y, inset.width, inset.height);
		return r.Contains(screenPosition);
	}
}

public class LineRenderer : Component
{
	Vector3[] points = new Vector3[0];

	public Material material { get; set; }

	public void SetVertexCount(int count)
	{
		Array.Resize(ref points, Math.Max(0, count));
	}

	public void SetPosition(int index, Vector3 position)
	{
		if (index < 0 || index >= points.Length)
		{
			Debug.LogError("LineRenderer.SetPosition: index " + index + " out of range");
			return;
		}
		points[index] = position;
	}

	public int GetPointCount() => points.Length;
	public Vector3 GetPoint(int index) => points[index];

	internal override void OnCloned() => points = (Vector3[])points.Clone();
}

public class Shader : Object
{
	public static Shader Find(string name) => new Shader { name = name };
}

public class Material : Object
{
	public Material(Shader shader)
	{
		name = shader != null ? shader.name : string.Empty;
	}
}

public class Camera : Component
{
	// The first Camera on an active object, in creation order.
	public static Camera main
	{
		get
		{
			foreach (GameObject go in Engine.objects)
			{
				if (!go.activeInHierarchy) continue;
				Camera c = go.GetComponent<Camera>();
				if (c != null) return c;
			}
			return null;
		}
	}

	// Screen pixels map to world x, y one to one.
	public Vector3 ScreenToWorldPoint(Vector3 position) => position;
}

public class AudioClip : Object
{
	public float length { get; set; }
}

public class AudioSource : Component
{
	public float volume { get; set; } = 1;

	public void PlayOneShot(AudioClip clip) => Console.Out.WriteLine("Sound: " + (clip != null ? clip.name : "(none)"));
}
