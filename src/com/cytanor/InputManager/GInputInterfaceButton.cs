/*
 * Combines up to three input sources into one on/off button. InputConfig parses a config string
 * into source names and types: ginput, Unity button, key, or 3 for pointer and touch sources. It
 * also collects the flags of any referenced ginput interface and returns a rebuilt config string
 * that uses the source1 to source3 keys. GetButton ORs the current state of every set source and
 * forces false when an ifTouch pointer is inactive. Until InputConfig receives a non-null config,
 * GetButton reads the defaults: a single ginput source named Fire1.
 */
using UnityEngine;
using System;
using com.cytanor;

namespace com.cytanor.InputManager
{
	public class GInputInterfaceButton: GInputInterfaceBase, GInputInterface
	{
		/// <summary>
		/// Holds the last non-null config string given to InputConfig; configExtract reduces it
		/// before it is merged into every returned config.
		/// </summary>
		private string configString = string.Empty;
		private string source = "Fire1";
		/// <summary>
		/// Holds an InputSource constant, or 3 for a pointer or touch source; GetButton treats any
		/// value it does not recognise like a ginput source.
		/// </summary>
		private int sourceType = InputSource.SOURCE_TYPE_GINPUT;
		/// <summary>
		/// A null name marks the second source as unused, and GetButton then skips it; source3
		/// follows the same rule.
		/// </summary>
		private string source2 = null;
		private int source2Type = InputSource.SOURCE_TYPE_GINPUT;
		private string source3 = null;
		private int source3Type = InputSource.SOURCE_TYPE_GINPUT;
		/// <summary>
		/// Rebuilt on each non-null config as a comma-separated list of the flags of every ginput
		/// source, in source order.
		/// </summary>
		private string flags = string.Empty;
		/// <summary>
		/// Names a pointer interface that gates the whole button: when that pointer is inactive,
		/// GetButton returns false.
		/// </summary>
		private string ifTouch = null;
		/// <summary>
		/// This field is private and only ever false, so GetButton recomputes lastButtonValue from
		/// scratch on each call.
		/// </summary>
		private bool outputHold = false;
		private bool lastButtonValue = false;
		
		public GInputInterfaceButton() {}
		
		public bool implementsInputConfig(string inputName)
		{
			return true;
		}
		
		/// <summary>
		/// With a null config string, the method only re-serialises the current fields; with a
		/// non-null one, it reparses everything first, then builds the result the same way.
		/// </summary>
		public string InputConfig(string inputName, string newConfigString)
		{
			// Builds the type keys, such as sourceuseunity, source1usekey or source3useunity.
			string prefix = "source";
			// Both mode switches are fixed to true, so the output writes each type as a value
			// prefix, for example source1=key:space, rather than as separate usekey or useunity
			// keys.
			bool simpleMode = true;
			bool extendedMode = true;
			
			if (newConfigString != null)
			{	
				// Cleared first so that configuring the button again does not keep flags from an
				// earlier config.
				flags = string.Empty;
				// The source key is read first and source1 is read afterwards, so source1 wins
				// when both are present; each lookup falls back to the current name.
				source = GInputHelper.configGetValueString(newConfigString, "source", source);
					
					// only one infurma required
				if (GInputHelper.configGetValueBool(newConfigString, prefix + "useunity", sourceType == InputSource.SOURCE_TYPE_UNITY))  { sourceType = InputSource.SOURCE_TYPE_UNITY; }
				else { sourceType = (sourceType == InputSource.SOURCE_TYPE_KEY) ? sourceType : InputSource.SOURCE_TYPE_GINPUT; }
				// The usekey check runs after the useunity check, so usekey wins when both are
				// true; each lookup defaults to the current type, so an absent key keeps it.
				// Example: a KEY source given sourceuseunity=true becomes UNITY, and the usekey
				// lookup then defaults to false and leaves it UNITY.
				if (GInputHelper.configGetValueBool(newConfigString, prefix + "usekey", sourceType == InputSource.SOURCE_TYPE_KEY))  { sourceType = InputSource.SOURCE_TYPE_KEY; }
				else { sourceType = (sourceType == InputSource.SOURCE_TYPE_UNITY) ? sourceType : InputSource.SOURCE_TYPE_GINPUT; }
				
				// The source1 keys repeat the same two checks and can override whatever the source
				// keys set.
				source = GInputHelper.configGetValueString(newConfigString, "source1", source);
					
					// only one infurma required
				if (GInputHelper.configGetValueBool(newConfigString, prefix + "1useunity", sourceType == InputSource.SOURCE_TYPE_UNITY))  { sourceType = InputSource.SOURCE_TYPE_UNITY; }
				else { sourceType = (sourceType == InputSource.SOURCE_TYPE_KEY) ? sourceType : InputSource.SOURCE_TYPE_GINPUT; }
				if (GInputHelper.configGetValueBool(newConfigString, prefix + "1usekey", sourceType == InputSource.SOURCE_TYPE_KEY))  { sourceType = InputSource.SOURCE_TYPE_KEY; }
				else { sourceType = (sourceType == InputSource.SOURCE_TYPE_UNITY) ? sourceType : InputSource.SOURCE_TYPE_GINPUT; }
				
				
				// Defaults to null, so a config without source2 drops any earlier second source.
				source2 = GInputHelper.configGetValueString(newConfigString, "source2", null);
					
					// only one infurma required
				if (GInputHelper.configGetValueBool(newConfigString, prefix + "2useunity", source2Type == InputSource.SOURCE_TYPE_UNITY))  { source2Type = InputSource.SOURCE_TYPE_UNITY; }
				else { source2Type = (source2Type == InputSource.SOURCE_TYPE_KEY) ? source2Type : InputSource.SOURCE_TYPE_GINPUT; }
				if (GInputHelper.configGetValueBool(newConfigString, prefix + "2usekey", source2Type == InputSource.SOURCE_TYPE_KEY))  { source2Type = InputSource.SOURCE_TYPE_KEY; }
				else { source2Type = (source2Type == InputSource.SOURCE_TYPE_UNITY) ? source2Type : InputSource.SOURCE_TYPE_GINPUT; }
				
				
				source3 = GInputHelper.configGetValueString(newConfigString, "source3", null);
					
					// only one infurma required
				if (GInputHelper.configGetValueBool(newConfigString, prefix + "3useunity", source3Type == InputSource.SOURCE_TYPE_UNITY))  { source3Type = InputSource.SOURCE_TYPE_UNITY; }
				else { source3Type = (source3Type == InputSource.SOURCE_TYPE_KEY) ? source3Type : InputSource.SOURCE_TYPE_GINPUT; }
				if (GInputHelper.configGetValueBool(newConfigString, prefix + "3usekey", source3Type == InputSource.SOURCE_TYPE_KEY))  { source3Type = InputSource.SOURCE_TYPE_KEY; }
				else { source3Type = (source3Type == InputSource.SOURCE_TYPE_UNITY) ? source3Type : InputSource.SOURCE_TYPE_GINPUT; }
				
				
				// iftouch is read after ifpointer and overrides it; a config without either key
				// clears the gate.
				ifTouch = GInputHelper.configGetValueString(newConfigString, "ifpointer", null);
				ifTouch = GInputHelper.configGetValueString(newConfigString, "iftouch", ifTouch);
				
				
				
					// analyze the 3 sources
				
				if (source.IndexOf("ginput:") == 0) { source = source.Substring("ginput:".Length); sourceType = InputSource.SOURCE_TYPE_GINPUT; }
				else if (source.IndexOf("pointer:") == 0) { source = source.Substring("pointer:".Length); sourceType = 3; }
				else if (source.IndexOf("touch:") == 0) { source = source.Substring("touch:".Length); sourceType = 3; }
				else if (source.IndexOf("unity:") == 0) { source = source.Substring("unity:".Length); sourceType = InputSource.SOURCE_TYPE_UNITY; }
				else if (source.IndexOf("key:") == 0) { source = source.Substring("key:".Length); sourceType = InputSource.SOURCE_TYPE_KEY; }
				// An unprefixed source is a ginput one, unless a useunity or usekey flag gives its type.
				else if (!GInputHelper.configHasValue(newConfigString, prefix + "useunity") && !GInputHelper.configHasValue(newConfigString, prefix + "usekey")
					&& !GInputHelper.configHasValue(newConfigString, prefix + "1useunity") && !GInputHelper.configHasValue(newConfigString, prefix + "1usekey")) { sourceType = InputSource.SOURCE_TYPE_GINPUT; }
				
				// The name prefix has already been stripped and the type set at this point. For a
				// ginput source, the referenced interface's flags value is appended.
				if (sourceType == InputSource.SOURCE_TYPE_GINPUT /*"ginput:"*/)
				{		// we should ask the other source
					// A null config string for the named source is skipped, so it adds no flags.
					string interfaceConfigString = GInputManager.configInterface(source);
					if (interfaceConfigString != null)
					{
						interfaceConfigString = GInputHelper.configGetValueString(interfaceConfigString, "flags", string.Empty);
						if ((interfaceConfigString != null) && (interfaceConfigString.Length > 0))
						{
							// Inserts a comma only between entries, so the list never starts with
							// one.
							if (flags.Length > 0)		// was something already there
							{
								flags = flags + "," + interfaceConfigString;
							}
							else
							{
								flags = flags + interfaceConfigString;
							}
						}
					}
				}
				
				
				
				if (source2 != null)
				{
					// Uses the same prefix rules as the first source. A ginput:, pointer:, touch:,
					// unity: or key: prefix is stripped and sets the type, with pointer and touch
					// both giving 3. Without a prefix, the type becomes ginput unless a
					// source2useunity or source2usekey key is present.
					if (source2.IndexOf("ginput:") == 0) { source2 = source2.Substring("ginput:".Length); source2Type = InputSource.SOURCE_TYPE_GINPUT; }
					else if (source2.IndexOf("pointer:") == 0) { source2 = source2.Substring("pointer:".Length); source2Type = 3; }
					else if (source2.IndexOf("touch:") == 0) { source2 = source2.Substring("touch:".Length); source2Type = 3; }
					else if (source2.IndexOf("unity:") == 0) { source2 = source2.Substring("unity:".Length); source2Type = InputSource.SOURCE_TYPE_UNITY; }
					else if (source2.IndexOf("key:") == 0) { source2 = source2.Substring("key:".Length); source2Type = InputSource.SOURCE_TYPE_KEY; }
					else if (!GInputHelper.configHasValue(newConfigString, prefix + "2useunity") && !GInputHelper.configHasValue(newConfigString, prefix + "2usekey")) { source2Type = InputSource.SOURCE_TYPE_GINPUT; }
					
					if (source2Type == InputSource.SOURCE_TYPE_GINPUT /*"ginput:"*/)
					{		// we should ask the other source
						string interfaceConfigString = GInputManager.configInterface(source2);
						if (interfaceConfigString != null)
						{
							interfaceConfigString = GInputHelper.configGetValueString(interfaceConfigString, "flags", string.Empty);
							if ((interfaceConfigString != null) && (interfaceConfigString.Length > 0))
							{
								if (flags.Length > 0)		// was something already there
								{
									flags = flags + "," + interfaceConfigString;
								}
								else
								{
									flags = flags + interfaceConfigString;
								}
							}
						}
					}
				}
				
				
				if (source3 != null)
				{
					// Uses the same prefix rules as the second source, but checks the
					// source3useunity and source3usekey keys.
					if (source3.IndexOf("ginput:") == 0) { source3 = source3.Substring("ginput:".Length); source3Type = InputSource.SOURCE_TYPE_GINPUT; }
					else if (source3.IndexOf("pointer:") == 0) { source3 = source3.Substring("pointer:".Length); source3Type = 3; }
					else if (source3.IndexOf("touch:") == 0) { source3 = source3.Substring("touch:".Length); source3Type = 3; }
					else if (source3.IndexOf("unity:") == 0) { source3 = source3.Substring("unity:".Length); source3Type = InputSource.SOURCE_TYPE_UNITY; }
					else if (source3.IndexOf("key:") == 0) { source3 = source3.Substring("key:".Length); source3Type = InputSource.SOURCE_TYPE_KEY; }
					else if (!GInputHelper.configHasValue(newConfigString, prefix + "3useunity") && !GInputHelper.configHasValue(newConfigString, prefix + "3usekey")) { source3Type = InputSource.SOURCE_TYPE_GINPUT; }
					
					if (source3Type == InputSource.SOURCE_TYPE_GINPUT /*"ginput:"*/)
					{		// we should ask the other source
						string interfaceConfigString = GInputManager.configInterface(source3);
						if (interfaceConfigString != null)
						{
							interfaceConfigString = GInputHelper.configGetValueString(interfaceConfigString, "flags", string.Empty);
							if ((interfaceConfigString != null) && (interfaceConfigString.Length > 0))
							{
								if (flags.Length > 0)		// was something already there
								{
									flags = flags + "," + interfaceConfigString;
								}
								else
								{
									flags = flags + interfaceConfigString;
								}
							}
						}
					}
				}
				
				
				// Stored only for non-null input, so a null call reuses the previous config.
				configString = newConfigString;
				
				
				// The ginput flag lookups above use the names before sourceWithoutSensivity is
				// applied, and GetButton uses the results.
				source = GInputHelper.sourceWithoutSensivity(source);
				source2 = GInputHelper.sourceWithoutSensivity(source2);
				source3 = GInputHelper.sourceWithoutSensivity(source3);
			}
			
			// Passes configExtract every key that this method writes itself; the result is merged
			// with the generated string on return.
			configString = GInputHelper.configExtract(configString, "flags;source;"+prefix+"useunity;"+prefix+"usekey;source1;"+prefix+"1useunity;"+prefix+"1usekey;source2;"+prefix+"2useunity;"+prefix+"2usekey;source3;"+prefix+"3useunity;"+prefix+"3usekey");
			
			String finalConfigString;
			// extendedMode is fixed to true, so the output always uses the
			// source1/source2/source3 keys.
			if (!extendedMode && (source2 == null) && (source3 == null))
			{
				// use one source for backward compatibility
				if (simpleMode)
				{
					finalConfigString = "type=button;source=" + ((sourceType == InputSource.SOURCE_TYPE_GINPUT) ? string.Empty : (sourceType == InputSource.SOURCE_TYPE_UNITY) ? ";"+prefix+"unity:" : (sourceType == InputSource.SOURCE_TYPE_KEY) ? ";"+prefix+"key:" : string.Empty) + source + string.Empty;
				}
				else
				{
					finalConfigString = "type=button;source=" + source + ((sourceType == InputSource.SOURCE_TYPE_GINPUT) ? string.Empty : (sourceType == InputSource.SOURCE_TYPE_UNITY) ? ";"+prefix+"useunity=true" : (sourceType == InputSource.SOURCE_TYPE_KEY) ? ";"+prefix+"usekey=true" : string.Empty);
				}
			}
			else
			{
				// 3 entries
				if (simpleMode)
				{
					// Example: a KEY source named space plus a ginput source2 named Fire2 gives
					// type=button;source1=key:space;source2=Fire2. A touch: source is written back
					// as pointer:.
					finalConfigString = "type=button;source1=" + ((sourceType == InputSource.SOURCE_TYPE_GINPUT) ? string.Empty : (sourceType == InputSource.SOURCE_TYPE_UNITY) ? "unity:" : (sourceType == InputSource.SOURCE_TYPE_KEY) ? "key:" : (sourceType == 3) ? "pointer:" : string.Empty) + source;
					if (source2 != null)
					{
						finalConfigString += ";source2=" + ((source2Type == InputSource.SOURCE_TYPE_GINPUT) ? string.Empty : (source2Type == InputSource.SOURCE_TYPE_UNITY) ? "unity:" : (source2Type == InputSource.SOURCE_TYPE_KEY) ? "key:" : (source2Type == 3) ? "pointer:" : string.Empty) + source2;
					}
					if (source3 != null)
					{
						finalConfigString += ";source3=" + ((source3Type == InputSource.SOURCE_TYPE_GINPUT) ? string.Empty : (source3Type == InputSource.SOURCE_TYPE_UNITY) ? "unity:" : (source3Type == InputSource.SOURCE_TYPE_KEY) ? "key:" : (source3Type == 3) ? "pointer:" : string.Empty) + source3;
					}
				}
				else
				{
					finalConfigString = "type=button;source1=" + source + ((sourceType == InputSource.SOURCE_TYPE_GINPUT) ? string.Empty : (sourceType == InputSource.SOURCE_TYPE_UNITY) ? ";"+prefix+"1useunity=true" : (sourceType == InputSource.SOURCE_TYPE_KEY) ? ";"+prefix+"1usekey=true" : string.Empty);
					if (source2 != null)
					{
						finalConfigString += ";source2=" + source2 + ((source2Type == InputSource.SOURCE_TYPE_GINPUT) ? string.Empty : (source2Type == InputSource.SOURCE_TYPE_UNITY) ? ";"+prefix+"2useunity=true" : (source2Type == InputSource.SOURCE_TYPE_KEY) ? ";"+prefix+"2usekey=true" : string.Empty);
					}
					if (source3 != null)
					{
						finalConfigString += ";source3=" + source3 + ((source3Type == InputSource.SOURCE_TYPE_GINPUT) ? string.Empty : (source3Type == InputSource.SOURCE_TYPE_UNITY) ? ";"+prefix+"3useunity=true" : (source3Type == InputSource.SOURCE_TYPE_KEY) ? ";"+prefix+"3usekey=true" : string.Empty);
					}
				}
			}
				

			// Appended only when it is not empty, for example as ;flags=a,b.
			if (flags.Length>0)
			{
				finalConfigString = finalConfigString + ";flags=" + flags;
			}
			
			return GInputHelper.configMerge(finalConfigString, configString);
		}
		
		public bool implementsGetButton(string inputName)
		{
			return true;
		}
		
		/// <summary>
		/// Looks up the named interface and returns the active state from its PointerX or PointerY
		/// cast. A failed cast throws and is ignored, and the PointerY result wins if both casts
		/// succeed. When no interface is found or neither cast applies, the method returns
		/// defaultValue: false for sources, so a missing pointer reads as not pressed, and true for
		/// ifTouch, so a missing gate never blocks.
		/// </summary>
		protected bool isTouchActive (string touchName, bool defaultValue)
		{
			bool retval = defaultValue;
			
			GInputInterface interfaceRef = GInputManager.getInterface(touchName);
			if (interfaceRef != null)
			{
				// GInputInterfacePointerX cast cross-version (< 3.5)
				try {
					var pointerXRef = (GInputInterfacePointerX)interfaceRef;
					if (pointerXRef != null) { retval = pointerXRef.getIsActive(); }
				}
				catch (System.InvalidCastException exRef) {
					exRef.ToString(); // dummy command to eliminate build warnings
				}
				
				// GInputInterfacePointerY cast cross-version (< 3.5)
				try {
					var pointerYRef = (GInputInterfacePointerY)interfaceRef;
					if (pointerYRef != null) { retval = pointerYRef.getIsActive(); }
				}
				catch (System.InvalidCastException exRef) {
					exRef.ToString(); // dummy command to eliminate build warnings
				}
			}
			return retval;
		}
		
		public bool GetButton(string inputName)
		{
			try {
				
				if (!outputHold)
				{		// start from scratch if it is not locked
					lastButtonValue = false;
				}
				
				// Any unrecognised sourceType falls to the default label and is read as a ginput
				// button.
				switch (sourceType)
				{
				case InputSource.SOURCE_TYPE_GINPUT:		// ginput source 1
				default:
					lastButtonValue = lastButtonValue || GInput.GetButton(source);
					break;
				case InputSource.SOURCE_TYPE_UNITY:		// unity source 1
					lastButtonValue = lastButtonValue || Input.GetButton(source);
					break;
				case InputSource.SOURCE_TYPE_KEY:		// key source 1
					lastButtonValue = lastButtonValue || Input.GetKey(source);
					break;
				// Type 3 reads whether the named pointer interface is currently active.
				case 3:		// "pointer" source 1
					lastButtonValue = lastButtonValue || isTouchActive(source, false);
					break;
				}
				
				if (source2 != null)
				{
					switch (source2Type)
					{
					case InputSource.SOURCE_TYPE_GINPUT:		// ginput source 2
					default:
						lastButtonValue = lastButtonValue || GInput.GetButton(source2);
						break;
					case InputSource.SOURCE_TYPE_UNITY:		// unity source 2
						lastButtonValue = lastButtonValue || Input.GetButton(source2);
						break;
					case InputSource.SOURCE_TYPE_KEY:		// key source 2
						lastButtonValue = lastButtonValue || Input.GetKey(source2);
						break;
					case 3:		// "pointer" source 2
						lastButtonValue = lastButtonValue || isTouchActive(source2, false);
						break;
					}
				}
				
				if (source3 != null)
				{
					switch (source3Type)
					{
					case InputSource.SOURCE_TYPE_GINPUT:		// ginput source 3
					default:
						lastButtonValue = lastButtonValue || GInput.GetButton(source3);
						break;
					case InputSource.SOURCE_TYPE_UNITY:		// unity source 3
						lastButtonValue = lastButtonValue || Input.GetButton(source3);
						break;
					case InputSource.SOURCE_TYPE_KEY:		// key source 3
						lastButtonValue = lastButtonValue || Input.GetKey(source3);
						break;
					case 3:		// "pointer" source 3
						lastButtonValue = lastButtonValue || isTouchActive(source3, false);
						break;
					}
				}
				
				// Applied after all sources have been ORed, so an inactive gate overrides every
				// source.
				if (ifTouch != null) { if (!isTouchActive(ifTouch, true)) { lastButtonValue = false; } }
				
				return lastButtonValue;
	
			}
			catch (Exception exRef)
			{
				exRef.ToString(); // dummy command to eliminate build warnings
				// Any exception raised while reading a source makes the button read as not pressed
				// for that call; an undefined Unity button name is one example.
				return false;
			}
		}
		
		/// <summary>
		/// Returns 0 and InputUpdate does nothing, because all reading happens when GetButton is
		/// called.
		/// </summary>
		public float implementsInputUpdate(string inputName)
		{
			return 0.0f;
		}
		
		public void InputUpdate(string inputName)
		{
		}
		
	}
}
