using UnityEngine;
using System.Collections.Generic;

namespace com.cytanor.InputManager
{
	/// <summary>
	/// Holds the inputs by name, in the order they were made. A scene's manager registers the
	/// config strings of interfaceConfigs on Awake; the settings menu rebinds them by scan.
	/// </summary>
	public class GInputManager : MonoBehaviour
	{
		public string[] interfaceConfigs = new string[] {
			"name=Horizontal;type=axis;source1=unity:Horizontal;showinmenu=true",
			"name=Vertical;type=axis;source1=unity:Vertical;showinmenu=true",
			"name=Mouse X;type=axis;source1=unity:Mouse X;showinmenu=true",
			"name=Mouse Y;type=axis;source1=unity:Mouse Y;showinmenu=true",
			"name=Jump;type=button;source1=key:space;showinmenu=true;choice1=key:space;choice2=key:return;choice3=unity:Fire2",
			"name=Fire1;type=button;source1=unity:Fire1;showinmenu=true",
			"name=AccelX1;type=accelx;mode=0",
			"name=AccelY1;type=accely;mode=0",
			"name=AccelX2;type=accelx;mode=1",
			"name=AccelY2;type=accely;mode=1",
			"name=AccelX3;type=accelx;mode=2",
			"name=AccelY3;type=accely;mode=2"
		};

		public static bool scanEnabled = false;

		static List<string> names = new List<string>();
		static Dictionary<string, GInputInterface> interfaces = new Dictionary<string, GInputInterface>();
		static Dictionary<string, float> lastUpdate = new Dictionary<string, float>();
		static int nextName = 0;

		static string scanInterface, scanConfigKey;
		static string[] scanKeys = { "space", "return", "tab", "backspace", "up", "down", "left", "right",
			"left shift", "right shift", "left ctrl", "right ctrl", "left alt", "right alt", "mouse 0", "mouse 1", "mouse 2" };
		static string[] scanAxes = { "Horizontal", "Vertical", "Mouse X", "Mouse Y" };

		void Awake()
		{
			foreach (string configString in interfaceConfigs)
			{
				configInterface(GInputHelper.configGetValueString(configString, "name"), configString);
			}
		}

		void Update()
		{
			if (scanEnabled)
			{
				scanInput();
			}
			foreach (string name in names)
			{
				float lapse = interfaces[name].implementsInputUpdate(name);
				float last;
				if (lapse > 0 && (!lastUpdate.TryGetValue(name, out last) || Time.time - last >= lapse))
				{
					lastUpdate[name] = Time.time;
					interfaces[name].InputUpdate(name);
				}
			}
		}

		static GInputInterface newInterface(string type)
		{
			switch (type)
			{
				case "axis": return new GInputInterfaceAxis();
				case "button": return new GInputInterfaceButton();
				case "pointerx": return new GInputInterfacePointerX();
				case "pointery": return new GInputInterfacePointerY();
				case "touchx": return new GInputInterfaceMultiTouchX();
				case "touchy": return new GInputInterfaceMultiTouchY();
				case "accelx": return new GInputInterfaceAccelerationX();
				case "accely": return new GInputInterfaceAccelerationY();
				case "accelz": return new GInputInterfaceAccelerationZ();
			}
			return null;
		}

		/// <summary>
		/// Makes the input from the config's type, or reconfigures the one of that name (a new
		/// one where the type changed). Returns its config string, null for an unknown type.
		/// </summary>
		public static string configInterface(string name, string configString)
		{
			GInputInterface input = getInterface(name);
			string type = GInputHelper.configGetValueString(configString, "type", null);
			if (input == null || (type != null && !type.Equals(GInputHelper.configGetValueString(input.InputConfig(name, null), "type", null))))
			{
				GInputInterface created = newInterface(type);
				if (created == null)
				{
					return null;
				}
				if (input == null)
				{
					names.Add(name);
				}
				interfaces[name] = input = created;
			}
			return input.InputConfig(name, configString);
		}

		public static string configInterface(string name)
		{
			GInputInterface input = getInterface(name);
			return input == null ? null : input.InputConfig(name, null);
		}

		public static GInputInterface getInterface(string name)
		{
			GInputInterface input;
			return name != null && interfaces.TryGetValue(name, out input) ? input : null;
		}

		/// <summary>
		/// The input names in the order they were made; with aliases, only those whose config sets
		/// that key true.
		/// </summary>
		public static string firstInterfaceName(string aliases)
		{
			nextName = 0;
			return nextInterfaceName(aliases);
		}

		public static string nextInterfaceName(string aliases)
		{
			while (nextName < names.Count)
			{
				string name = names[nextName++];
				if (aliases == null || GInputHelper.configGetValueBool(configInterface(name), aliases, false))
				{
					return name;
				}
			}
			return null;
		}

		/// <summary>
		/// Writes the next key, mouse button or moved Unity axis into that key of the input's config.
		/// </summary>
		public static bool startInputScan(string name, string key)
		{
			if (getInterface(name) == null)
			{
				return false;
			}
			scanInterface = name;
			scanConfigKey = key;
			scanEnabled = true;
			return true;
		}

		static void scanInput()
		{
			// Escape ends the scan with no change, on release, so the menu doesn't take its press as closing.
			if (Input.GetKeyUp("escape"))
			{
				scanEnabled = false;
				return;
			}
			string configString = configInterface(scanInterface);
			bool axisFirst = "axis".Equals(GInputHelper.configGetValueString(configString, "type", null));
			string found = axisFirst ? findAxis() : null;
			if (found == null)
			{
				found = findKey();
			}
			if (found == null && !axisFirst)
			{
				found = findAxis();
			}
			if (found != null)
			{
				configInterface(scanInterface, GInputHelper.configSetValueString(configString, scanConfigKey, found));
				scanEnabled = false;
			}
		}

		static string findKey()
		{
			foreach (char c in "abcdefghijklmnopqrstuvwxyz0123456789")
			{
				if (Input.GetKeyDown(c.ToString()))
				{
					return "key:" + c;
				}
			}
			foreach (string key in scanKeys)
			{
				if (Input.GetKeyDown(key))
				{
					return "key:" + key;
				}
			}
			return null;
		}

		static string findAxis()
		{
			foreach (string axis in scanAxes)
			{
				float value = Input.GetAxis(axis);
				if (value >= 0.5f || value <= -0.5f)
				{
					return "unity:" + (value < 0 ? "-" : string.Empty) + axis;
				}
			}
			return null;
		}

		/// <summary>
		/// Locks the cursor while wanted and the menu is closed. After the menu was closed by a key,
		/// it locks again only on the next click.
		/// </summary>
		public static void lockCursorManager(bool wanted)
		{
			if (!wanted || GInputMenu.menuOpened)
			{
				Screen.lockCursor = false;
				return;
			}
			if (GInputMenu.menuClosedByKey)
			{
				if (!Input.GetMouseButtonDown(0))
				{
					return;
				}
				GInputMenu.menuClosedByKey = false;
			}
			Screen.lockCursor = true;
		}
	}
}
