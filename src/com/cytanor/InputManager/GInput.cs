/*
 * Sends each named input to the interface GInputManager returns for it, or to Unity's Input when
 * there is none. A missing axis reads as its button (1 or 0), and a missing button as a nonzero
 * axis. GetKeyDown keeps per-name state to find presses.
 */
using UnityEngine;
using System.Collections.Generic;

namespace com.cytanor.InputManager
{
	/// <summary>
	/// Reads the inputs that GInputManager holds by name; any other name is read from Unity's Input.
	/// </summary>
	public class GInput
	{
		/// <summary>
		/// Per name, these hold the frame it was last read, whether it read held then, and the
		/// cached down result for that frame.
		/// </summary>
		static Dictionary<string, int> keyFrame = new Dictionary<string, int>();
		static Dictionary<string, bool> keyHeld = new Dictionary<string, bool>();
		static Dictionary<string, bool> keyDown = new Dictionary<string, bool>();

		public static float GetAxis(string inputName)
		{
			GInputInterface input = GInputManager.getInterface(inputName);
			if (input == null)
			{
				return Input.GetAxis(inputName);
			}
			if (input.implementsGetAxis(inputName))
			{
				return input.GetAxis(inputName);
			}
			return input.implementsGetButton(inputName) && input.GetButton(inputName) ? 1 : 0;
		}

		public static bool GetButton(string inputName)
		{
			GInputInterface input = GInputManager.getInterface(inputName);
			if (input == null)
			{
				return Input.GetButton(inputName);
			}
			if (input.implementsGetButton(inputName))
			{
				return input.GetButton(inputName);
			}
			return input.implementsGetAxis(inputName) && input.GetAxis(inputName) != 0;
		}

		public static bool GetKey(string name)
		{
			if (GInputManager.getInterface(name) == null)
			{
				return Input.GetKey(name);
			}
			return GetButton(name);
		}

		public static bool GetKey(KeyCode key)
		{
			return Input.GetKey(key);
		}

		/// <summary>
		/// For an input, true on the first frame it reads pressed (a frame it wasn't read counts
		/// as released).
		/// </summary>
		public static bool GetKeyDown(string name)
		{
			if (GInputManager.getInterface(name) == null)
			{
				return Input.GetKeyDown(name);
			}
			int frame;
			bool wasHeld;
			// Only the first read in a frame recomputes, so later reads that frame get the same
			// answer. If the name was last read two or more frames ago, a held button counts as a
			// new press.
			if (!keyFrame.TryGetValue(name, out frame) || frame != Time.frameCount)
			{
				bool held = GetButton(name);
				keyDown[name] = held && !(frame == Time.frameCount - 1 && keyHeld.TryGetValue(name, out wasHeld) && wasHeld);
				keyHeld[name] = held;
				keyFrame[name] = Time.frameCount;
			}
			return keyDown[name];
		}

		public static int touchCount
		{
			get { return Input.touchCount; }
		}

		public static Touch[] touches
		{
			get { return Input.touches; }
		}

		public static Touch GetTouch(int index)
		{
			return Input.GetTouch(index);
		}
	}
}
