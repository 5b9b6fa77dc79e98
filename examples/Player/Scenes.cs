/*
 * Builds each example scene in code and lists the builders by name for Program, which runs the one
 * named by its argument. Each builder first adds a GInputManager object through Manager. Fps and
 * Jetpack share Shooter's body, camera and inactive shot, and differ only in the example component
 * placed on the body.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using com.cytanor.InputManager;

/// <summary>
/// The scenes, built in code; each has a GInputManager with its default configuration.
/// </summary>
public static partial class Scenes
{
	/// <summary>
	/// Keys are the scene names accepted on the command line and printed in the usage message.
	/// </summary>
	public static readonly Dictionary<string, Action> byName = new Dictionary<string, Action>
	{
		["fps"] = Fps,
		["jetpack"] = Jetpack,
		["accelerometer"] = Accelerometer,
		["joystick"] = Joystick,
		["touch"] = TouchEmulator,
		["gesture"] = Gestures,
		["aircraft"] = Aircraft,
	};

	// The settings menu, and a body with a camera that walks, looks, jumps and shoots.
	public static void Fps()
	{
		Rigidbody body, shot;
		GameObject camera = Shooter(out body, out shot);
		ExampleWithAbsoluteDetection example = body.gameObject.AddComponent<ExampleWithAbsoluteDetection>();
		example.bodyRigidbody = body;
		example.cameraGameObject = camera;
		example.shootRigidbody = shot;
	}

	// The same with a jetpack.
	public static void Jetpack()
	{
		Rigidbody body, shot;
		GameObject camera = Shooter(out body, out shot);
		ExampleWithAbsoluteDetectionWithCuteJump example = body.gameObject.AddComponent<ExampleWithAbsoluteDetectionWithCuteJump>();
		example.bodyRigidbody = body;
		example.cameraGameObject = camera;
		example.shootRigidbody = shot;
	}

	static GameObject Shooter(out Rigidbody body, out Rigidbody shot)
	{
		Manager();
		new GameObject("Menu").AddComponent<GInputMenu>();
		body = new GameObject("Body").AddComponent<Rigidbody>();
		GameObject camera = new GameObject("Camera");
		// The camera rides on the body, 1 m above its origin.
		camera.transform.parent = body.transform;
		camera.transform.localPosition = new Vector3(0, 1, 0);
		camera.AddComponent<Camera>();
		shot = new GameObject("Shot").AddComponent<Rigidbody>();
		// The shot starts inactive and is handed to the example component as shootRigidbody.
		shot.gameObject.SetActive(false);
		return camera;
	}

	public static void Accelerometer()
	{
		Manager();
		GameObject text = new GameObject("Accelerometer");
		text.AddComponent<GUIText>();
		text.AddComponent<ExampleAccelerometer>();
	}

	public static void Joystick()
	{
		Manager();
		GameObject stick = new GameObject("Joystick");
		stick.transform.position = new Vector3(0.5f, 0.5f, 0);
		// A 128 x 42 inset offset by half its size (-64, -21) centres the texture on its position,
		// the middle of the screen.
		stick.AddComponent<GUITexture>().pixelInset = new Rect(-64, -21, 128, 42);
		stick.AddComponent<GInputGuiTexture>();
	}

	// Four touch markers along the top of the screen and the log of their touches.
	public static void TouchEmulator()
	{
		Manager();
		for (int i = 1; i <= 4; i++)
		{
			GameObject marker = new GameObject("Touch " + i);
			// Markers fall at x 0.2, 0.4, 0.6 and 0.8, at height 0.8.
			marker.transform.position = new Vector3(0.2f * i, 0.8f, 0);
			marker.AddComponent<GUITexture>();
			marker.AddComponent<GInputMultiTouchEmulator>();
		}
		GameObject log = new GameObject("Touch Log");
		log.AddComponent<GUIText>();
		log.AddComponent<GInputMultiTouchEmulatorLog>();
	}

	public static void Gestures()
	{
		Manager();
		new GameObject("Detector").AddComponent<BasicDetector>();
	}

	static void Manager()
	{
		new GameObject("GInputManager").AddComponent<GInputManager>();
	}
}
