/*
 * Combines up to three input sources into one axis value for GInput. InputConfig parses a
 * key=value config string into per-source fields (name, source kind, sensitivity, one-sided clamp,
 * absolute flag) plus output min/max, filter and flags, then rebuilds a normalized config string
 * and merges it with the stored remainder. GetAxis reads those fields on each call: non-absolute
 * sources are summed into lastAxisValue, and an absolute source supplies a base value. The total
 * is clamped and then smoothed by an exponential filter whose state persists across calls. SetAxis
 * writes lastAxisValue, which only reaches the output when the output is absolute.
 */
using UnityEngine;
using System;
using System.Globalization;

// Can act as an input for GInput (always GetAxis and SetAxis)
namespace com.cytanor.InputManager
{
	/// <summary>
	/// No method here consults inputName; every result comes from the instance fields, so each
	/// instance carries the configuration and filter state of exactly one axis.
	/// </summary>
	public class GInputInterfaceAxis : GInputInterfaceBase, GInputInterface {
		
		/// <summary>
		/// Config text kept between InputConfig calls; after each call it holds what configExtract
		/// returned for the last non-null config, and it is merged into the returned string.
		/// </summary>
		string configString = string.Empty;

		/// <summary>
		/// Name of the first source; its lookups use the current value as their default, so it
		/// stays "Horizontal" when neither source nor source1 is given.
		/// </summary>
		string source = "Horizontal";
		
		/// <summary>
		/// One of InputSource.SOURCE_TYPE_GINPUT, _UNITY or _KEY; GetAxis reads any other value as
		/// GINPUT through the default case.
		/// </summary>
		int sourceType = InputSource.SOURCE_TYPE_GINPUT;
		
		/// <summary>
		/// Sign filter applied before sensitivity: positive keeps only values of zero or more,
		/// negative keeps only values of zero or less, and zero passes everything.
		/// </summary>
		int clampType = 0;
		
		/// <summary>
		/// Multiplier applied after the clamp; -1 is what the inverted keys and a leading '-'
		/// produce.
		/// </summary>
		float sourceSensivity = 1.0f;
		
		/// <summary>
		/// Copied from the referenced GInput input's own absolute setting; when true, this source
		/// sets the base value instead of adding to it.
		/// </summary>
		bool sourceAbsolute = false;

		/// <summary>
		/// null means the second source is unused; parsing resets it to null whenever the config
		/// has no source2 key.
		/// </summary>
		string source2 = null;
		
		int source2Type = InputSource.SOURCE_TYPE_GINPUT;
		
		int clamp2Type = 0;
		
		float source2Sensivity = 1.0f;

		bool source2Absolute = false;

		string source3 = null;
		
		int source3Type = InputSource.SOURCE_TYPE_GINPUT;
		
		int clamp3Type = 0;
		
		float source3Sensivity = 1.0f;
		
		bool source3Absolute = false;
		
		/// <summary>
		/// Weight of the newest sample in the exponential filter; 1 means no smoothing.
		/// </summary>
		float filterCoef = 1.0f;

		/// <summary>
		/// Filter state carried from one GetAxis call to the next.
		/// </summary>
		float filterValue = 0.0f;

		/// <summary>
		/// When true, lastAxisValue is not zeroed per call, so source contributions add up across
		/// calls and a SetAxis value persists.
		/// </summary>
		bool outputAbsolute = false;
		
		/// <summary>
		/// Output bounds are applied only when this is set; the ±100000000 defaults stand for
		/// "unbounded" and are left out when serializing.
		/// </summary>
		bool outputClamp = false;
		
		float outputClampMin = -100000000.0f;
		
		float outputClampMax = 100000000.0f;
		
		/// <summary>
		/// Per-call result before filtering: the absolute source value plus lastAxisValue, after
		/// the output clamp.
		/// </summary>
		float lastAxisValue_absolute = 0.0f;
		
		/// <summary>
		/// Sum of the non-absolute sources, also writable through SetAxis.
		/// </summary>
		float lastAxisValue = 0.0f;

		/// <summary>
		/// Comma-joined flags copied from the configs of referenced GInput sources.
		/// </summary>
		string flags = string.Empty;
		
		// --- Internal functions

		float clampValue(float value, int clampType)
		{
			// Example: -0.4 with clampType 1 becomes 0, with clampType -1 stays -0.4, and with 0
			// stays -0.4.
			if (clampType > 0)
			{
				if (value < 0) value = 0;
			}
			else if (clampType < 0)
			{
				if (value > 0) value = 0;
			}
			return value;
		}

		float parseFloat(string inputText, float defaultValue)
		{
			Single output;
			// Parsed with the invariant culture, so '.' is the decimal mark on any device locale;
			// "2.5" gives 2.5, and unparseable text such as "x" returns defaultValue.
			if (Single.TryParse(inputText, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out output))
			{
				return output;
			}
			return defaultValue;
		}
		
		// --- GInput configuration methods

		public bool implementsInputConfig(string inputName)
		{
			// All inputs are accepted by this interface, it won't fail. But it could return bad values you didn't expect...
			return true;
		}
		
		/// <summary>
		/// Parses only when newConfigString is non-null; a null call goes straight to rebuilding
		/// the string from the current fields, which returns the normalized config without changing
		/// any settings.
		/// </summary>
		public string InputConfig(string inputName, string newConfigString)
		{
			string prefix = "source";

			bool simpleMode = true; // Sensitivity and source type are written inline with the source
			bool extendedMode = true; // Allow more than 2 sources

			if (newConfigString != null)
			{
				// Rebuilt from scratch on each parse because the source checks below append to it.
				flags = string.Empty;

				// Parse min, max
				if ((GInputHelper.configHasValue(newConfigString, "min")) || (GInputHelper.configHasValue(newConfigString, "max")))
				{
					// Either key alone enables clamping; a missing bound falls back to ±100000000,
					// leaving that side unbounded.
					outputClamp = true;
					outputClampMin = GInputHelper.configGetValueFloat(newConfigString, "min", -100000000.0f);
					outputClampMax = GInputHelper.configGetValueFloat(newConfigString, "max", 100000000.0f);
				}
				else
				{
					outputClamp = false;
				}
				// The default is the current value, so absolute keeps its setting when the key is
				// absent.
				outputAbsolute = GInputHelper.configGetValueBool(newConfigString, "absolute", outputAbsolute);

				// Unlike absolute, filter resets to 1 (no smoothing) when the key is absent.
				filterCoef = GInputHelper.configGetValueFloat(newConfigString, "filter", 1.0f);

				// Set source type
				source = GInputHelper.configGetValueString(newConfigString, "source", source); // No prefix for basic version


				// Source kind: useunity true picks UNITY; when false, a previous KEY is kept and
				// anything else becomes GINPUT. usekey is evaluated second, so if both are true
				// the result is KEY. Both defaults reflect the current kind, so absent keys leave
				// it unchanged.
				if (GInputHelper.configGetValueBool(newConfigString, prefix + "useunity", sourceType == InputSource.SOURCE_TYPE_UNITY)) sourceType = InputSource.SOURCE_TYPE_UNITY;
				else sourceType = sourceType == InputSource.SOURCE_TYPE_KEY ? sourceType : InputSource.SOURCE_TYPE_GINPUT;
				if (GInputHelper.configGetValueBool(newConfigString, prefix + "usekey", sourceType == InputSource.SOURCE_TYPE_KEY)) sourceType = InputSource.SOURCE_TYPE_KEY;
				else sourceType = sourceType == InputSource.SOURCE_TYPE_UNITY ? sourceType : InputSource.SOURCE_TYPE_GINPUT;

				// Set source sensivity
				sourceSensivity = GInputHelper.configGetValueFloat(newConfigString, prefix + "sensivity", 1.0f);

				// Set source clamp
				clampType = GInputHelper.ToSign(GInputHelper.configGetValueString(newConfigString, prefix + "clamp", GInputHelper.signToString(clampType)), clampType);
				// The unprefixed clamp key is read after sourceclamp, so it wins when both are
				// present.
				clampType = GInputHelper.ToSign(GInputHelper.configGetValueString(newConfigString, "clamp", GInputHelper.signToString(clampType)), clampType);

				// inverted replaces the sensitivity with -1 rather than negating it, so
				// sourcesensivity=2 together with sourceinverted=true yields -1.
				if (GInputHelper.configGetValueBool(newConfigString, prefix + "inverted", false))
				{
					sourceSensivity = -1;
				}







				// Set source type
				source = GInputHelper.configGetValueString(newConfigString, "source1", source); // No prefix for basic version
				
				
				// The source1 keys repeat the same steps on the first source, starting from the
				// values just set, so source1-style keys override the plain ones. Here the
				// sensitivity defaults to the current value instead of 1.
				if (GInputHelper.configGetValueBool(newConfigString, prefix + "1useunity", sourceType == InputSource.SOURCE_TYPE_UNITY)) sourceType = InputSource.SOURCE_TYPE_UNITY;
				else sourceType = sourceType == InputSource.SOURCE_TYPE_KEY ? sourceType : InputSource.SOURCE_TYPE_GINPUT;
				if (GInputHelper.configGetValueBool(newConfigString, prefix + "1usekey", sourceType == InputSource.SOURCE_TYPE_KEY)) sourceType = InputSource.SOURCE_TYPE_KEY;
				else sourceType = sourceType == InputSource.SOURCE_TYPE_UNITY ? sourceType : InputSource.SOURCE_TYPE_GINPUT;
				
				// Set source sensivity
				sourceSensivity = GInputHelper.configGetValueFloat(newConfigString, prefix + "1sensivity", sourceSensivity);
				
				// Set source clamp
				clampType = GInputHelper.ToSign(GInputHelper.configGetValueString(newConfigString, prefix + "1clamp", GInputHelper.signToString(clampType)), clampType);
				clampType = GInputHelper.ToSign(GInputHelper.configGetValueString(newConfigString, "clamp1", GInputHelper.signToString(clampType)), clampType);
				
				if (GInputHelper.configGetValueBool(newConfigString, prefix + "1inverted", false))
				{
					sourceSensivity = -1;
				}




				// Set source type
				source2 = GInputHelper.configGetValueString(newConfigString, "source2", null); // No prefix for basic version
				
				
				// source2 and source3 follow the same rules; their type fields start from their
				// previous values, and their sensitivity resets to 1 when absent.
				if (GInputHelper.configGetValueBool(newConfigString, prefix + "2useunity", source2Type == InputSource.SOURCE_TYPE_UNITY)) source2Type = InputSource.SOURCE_TYPE_UNITY;
				else source2Type = source2Type == InputSource.SOURCE_TYPE_KEY ? source2Type : InputSource.SOURCE_TYPE_GINPUT;
				if (GInputHelper.configGetValueBool(newConfigString, prefix + "2usekey", source2Type == InputSource.SOURCE_TYPE_KEY)) source2Type = InputSource.SOURCE_TYPE_KEY;
				else source2Type = source2Type == InputSource.SOURCE_TYPE_UNITY ? source2Type : InputSource.SOURCE_TYPE_GINPUT;
				
				// Set source sensivity
				source2Sensivity = GInputHelper.configGetValueFloat(newConfigString, prefix + "2sensivity", 1.0f);
				
				// Set source clamp
				clamp2Type = GInputHelper.ToSign(GInputHelper.configGetValueString(newConfigString, prefix + "2clamp", GInputHelper.signToString(clamp2Type)), clamp2Type);
				clamp2Type = GInputHelper.ToSign(GInputHelper.configGetValueString(newConfigString, "clamp2", GInputHelper.signToString(clamp2Type)), clamp2Type);
				
				if (GInputHelper.configGetValueBool(newConfigString, prefix + "2inverted", false))
				{
					source2Sensivity = -1;
				}



				// Set source type
				source3 = GInputHelper.configGetValueString(newConfigString, "source3", null); // No prefix for basic version
				
				
				if (GInputHelper.configGetValueBool(newConfigString, prefix + "3useunity", source3Type == InputSource.SOURCE_TYPE_UNITY)) source3Type = InputSource.SOURCE_TYPE_UNITY;
				else source3Type = source3Type == InputSource.SOURCE_TYPE_KEY ? source3Type : InputSource.SOURCE_TYPE_GINPUT;
				if (GInputHelper.configGetValueBool(newConfigString, prefix + "3usekey", source3Type == InputSource.SOURCE_TYPE_KEY)) source3Type = InputSource.SOURCE_TYPE_KEY;
				else source3Type = source3Type == InputSource.SOURCE_TYPE_UNITY ? source3Type : InputSource.SOURCE_TYPE_GINPUT;
				
				// Set source sensivity
				source3Sensivity = GInputHelper.configGetValueFloat(newConfigString, prefix + "3sensivity", 1.0f);
				
				// Set source clamp
				clamp3Type = GInputHelper.ToSign(GInputHelper.configGetValueString(newConfigString, prefix + "3clamp", GInputHelper.signToString(clamp3Type)), clamp3Type);
				clamp3Type = GInputHelper.ToSign(GInputHelper.configGetValueString(newConfigString, "clamp3", GInputHelper.signToString(clamp3Type)), clamp3Type);
				
				if (GInputHelper.configGetValueBool(newConfigString, prefix + "3inverted", false))
				{
					source3Sensivity = -1;
				}







				// A kind prefix inside the source string is applied last and overrides the
				// useunity/usekey keys; "unity:Mouse X" gives the name "Mouse X" with kind UNITY.
				// The prefix must come before any multiplier, since "2*unity:Mouse X" leaves
				// "unity:Mouse X" as the name.
				if (source.IndexOf("ginput:") == 0)
				{
					source = source.Substring("ginput:".Length);
					sourceType = InputSource.SOURCE_TYPE_GINPUT;
				}
				else if (source.IndexOf("unity:") == 0)
				{
					source = source.Substring("unity:".Length);
					sourceType = InputSource.SOURCE_TYPE_UNITY;
				}
				else if (source.IndexOf("key:") == 0)
				{
					source = source.Substring("key:".Length);
					sourceType = InputSource.SOURCE_TYPE_KEY;
				}

				// Set source multiplicator
				if (source.IndexOf("*") >= 0)
				{
					// "2.5*Horizontal" sets sensitivity 2.5 and the name "Horizontal"; if the text
					// before '*' does not parse, the earlier sensitivity is kept. The '*' check
					// runs first, so "-2*X" yields -2 rather than going through the '-' rule.
					sourceSensivity = parseFloat(source.Substring(0, source.IndexOf("*")), sourceSensivity);
					source = source.Substring(source.IndexOf("*") + 1);
				}
				else if (source.IndexOf("-") == 0)
				{
					// A leading '-' without '*' means inverted: "-Horizontal" gives sensitivity
					// -1.
					source = source.Substring("-".Length);
					sourceSensivity = -1;
				}

				// Check absolute property
				if (sourceType == InputSource.SOURCE_TYPE_GINPUT)
				{
					// Only GInput sources can be absolute: the referenced input's config is
					// fetched by name, and its absolute and flags keys are copied here. When the
					// lookup returns null or the kind is not GINPUT, sourceAbsolute keeps its
					// previous value.
					string sourceConfig = GInputManager.configInterface(source);
					if (sourceConfig != null)
					{
						sourceAbsolute = GInputHelper.configGetValueBool(sourceConfig, "absolute", false);

						sourceConfig = GInputHelper.configGetValueString(sourceConfig, "flags", string.Empty);
						if ((sourceConfig != null) && (sourceConfig.Length > 0))
						{
							if (flags.Length > 0)
							{
								// Flags from several sources are joined with commas, so "a"
								// followed by "b" gives "a,b".
								flags += "," + sourceConfig;
							}
							else
							{
								flags += sourceConfig;
							}
						}
					}
				}

				// The second and third sources go through the same prefix, multiplier and absolute
				// steps, but only when their key was present.
				if (source2 != null)
				{
					if (source2.IndexOf("ginput:") == 0)
					{
						source2 = source2.Substring("ginput:".Length);
						source2Type = InputSource.SOURCE_TYPE_GINPUT;
					}
					else if (source2.IndexOf("unity:") == 0)
					{
						source2 = source2.Substring("unity:".Length);
						source2Type = InputSource.SOURCE_TYPE_UNITY;
					}
					else if (source2.IndexOf("key:") == 0)
					{
						source2 = source2.Substring("key:".Length);
						source2Type = InputSource.SOURCE_TYPE_KEY;
					}
					
					// Set source multiplicator
					if (source2.IndexOf("*") >= 0)
					{
						source2Sensivity = parseFloat(source2.Substring(0, source2.IndexOf("*")), source2Sensivity);
						source2 = source2.Substring(source2.IndexOf("*") + 1);
					}
					else if (source2.IndexOf("-") == 0)
					{
						source2 = source2.Substring("-".Length);
						source2Sensivity = -1;
					}
					
					// Check absolute property
					if (source2Type == InputSource.SOURCE_TYPE_GINPUT)
					{
						string sourceConfig = GInputManager.configInterface(source2);
						if (sourceConfig != null)
						{
							source2Absolute = GInputHelper.configGetValueBool(sourceConfig, "absolute", false);

							sourceConfig = GInputHelper.configGetValueString(sourceConfig, "flags", string.Empty);
							if ((sourceConfig != null) && (sourceConfig.Length > 0))
							{
								if (flags.Length > 0)
								{
									flags += "," + sourceConfig;
								}
								else
								{
									flags += sourceConfig;
								}
							}
						}
					}
				}

				if (source3 != null)
				{
					if (source3.IndexOf("ginput:") == 0)
					{
						source3 = source3.Substring("ginput:".Length);
						source3Type = InputSource.SOURCE_TYPE_GINPUT;
					}
					else if (source3.IndexOf("unity:") == 0)
					{
						source3 = source3.Substring("unity:".Length);
						source3Type = InputSource.SOURCE_TYPE_UNITY;
					}
					else if (source3.IndexOf("key:") == 0)
					{
						source3 = source3.Substring("key:".Length);
						source3Type = InputSource.SOURCE_TYPE_KEY;
					}
					
					// Set source multiplicator
					if (source3.IndexOf("*") >= 0)
					{
						source3Sensivity = parseFloat(source3.Substring(0, source3.IndexOf("*")), source3Sensivity);
						source3 = source3.Substring(source3.IndexOf("*") + 1);
					}
					else if (source3.IndexOf("-") == 0)
					{
						source3 = source3.Substring("-".Length);
						source3Sensivity = -1;
					}
					
					// Check absolute property
					if (source3Type == InputSource.SOURCE_TYPE_GINPUT)
					{
						string sourceConfig = GInputManager.configInterface(source3);
						if (sourceConfig != null)
						{
							source3Absolute = GInputHelper.configGetValueBool(sourceConfig, "absolute", false);

							sourceConfig = GInputHelper.configGetValueString(sourceConfig, "flags", string.Empty);
							if ((sourceConfig != null) && (sourceConfig.Length > 0))
							{
								if (flags.Length > 0)
								{
									flags += "," + sourceConfig;
								}
								else
								{
									flags += sourceConfig;
								}
							}
						}
					}
				}

				// Stored before extraction, so the remainder below comes from this new config.
				configString = newConfigString;
			}
			// Runs on every call, including a null input, on the stored string together with the
			// list of keys this method handles itself; the result is kept and merged into the
			// output at the end.
			configString = GInputHelper.configExtract(configString, "min;max;flags;source;source1;source2;source3;"
			                                          + prefix + "useunity;" + prefix + "usekey;" + prefix + "inverted;"
			                                          + prefix + "sensivity;" + prefix + "clamp;clamp;"
			                                          + prefix + "1useunity;" + prefix + "1usekey;" + prefix + "1inverted;"
			                                          + prefix + "1sensivity;" + prefix + "1clamp;clamp1;"
			                                          + prefix + "2useunity;" + prefix + "2usekey;" + prefix + "2inverted;"
			                                          + prefix + "2sensivity;" + prefix + "2clamp;clamp2;"
			                                          + prefix + "3useunity;" + prefix + "3usekey;" + prefix + "3inverted;"
			                                          + prefix + "3sensivity;" + prefix + "3clamp;clamp3;"
			                                          );
			string newConfig;

			if ((!extendedMode) && (source2 == null) && (source3 == null))
			{
				if (simpleMode)
				{
					string configSource;
				
					configSource = string.Empty;
					if (Mathf.Abs(sourceSensivity - 1) < 0.01f)
					{
						configSource = string.Empty;
					}
					else if (Mathf.Abs(sourceSensivity - (-1)) < 0.01f)
					{
						configSource = "-";
					}
					else
					{
						configSource += sourceSensivity.ToString(CultureInfo.InvariantCulture) + "*";
					}
					
					newConfig = "type=axis;source=" + (sourceType == InputSource.SOURCE_TYPE_GINPUT ? string.Empty : (sourceType == InputSource.SOURCE_TYPE_UNITY ? "unity:" : (sourceType == InputSource.SOURCE_TYPE_KEY ? "key:" : string.Empty))) + configSource + source + string.Empty;
				}
				else
				{
					string configSource;
						
					configSource = string.Empty;
					if (Mathf.Abs(sourceSensivity - 1) < 0.01f)
					{
						configSource = string.Empty;
					}
					else if (Mathf.Abs(sourceSensivity - (-1)) < 0.01f)
					{
						configSource = ";inverted=true";
					}
					else
					{
						configSource = ";sensivity=" + sourceSensivity.ToString(CultureInfo.InvariantCulture);
					}

					newConfig = "type=axis;source=" + source + configSource + (sourceType == InputSource.SOURCE_TYPE_GINPUT ? string.Empty : (sourceType == InputSource.SOURCE_TYPE_UNITY ? ";useunity=true" : (sourceType == InputSource.SOURCE_TYPE_KEY ? ";usekey=true" : string.Empty))) + string.Empty;
				}
				

				if (clampType > 0)
				{
					newConfig += ";clamp=+";
				}
				else if (clampType < 0)
				{
					newConfig += ";clamp=-";
				}
			}
			else
			{
				if (simpleMode)
				{
					string configSource;

					configSource = string.Empty;
					// Sensitivity is written inline: within 0.01 of 1 it is omitted, within 0.01
					// of -1 it becomes '-', and otherwise it is written as "value*". For example,
					// 2.5 with a UNITY source named "Mouse X" gives "source1=unity:2.5*Mouse X",
					// which is the prefix-then-multiplier order the parser expects.
					if (Mathf.Abs(sourceSensivity - 1) < 0.01f)
					{
						configSource = string.Empty;
					}
					else if (Mathf.Abs(sourceSensivity - (-1)) < 0.01f)
					{
						configSource = "-";
					}
					else
					{
						configSource += sourceSensivity.ToString(CultureInfo.InvariantCulture) + "*";
					}

					newConfig = "type=axis;source1=" + (sourceType == InputSource.SOURCE_TYPE_GINPUT ? string.Empty : (sourceType == InputSource.SOURCE_TYPE_UNITY ? "unity:" : (sourceType == InputSource.SOURCE_TYPE_KEY ? "key:" : string.Empty))) + configSource + source;
					// The clamp is written under the clamp1 key as '+' or '-'; zero writes
					// nothing.
					if (clampType > 0)
					{
						newConfig += ";clamp1=+";
					}
					else if (clampType < 0)
					{
						newConfig += ";clamp1=-";
					}

					// The source2 text is computed even when source2 is null, but it is only
					// appended when source2 is set.
					if (Mathf.Abs(source2Sensivity - 1) < 0.01f)
					{
						configSource = string.Empty;
					}
					else if (Mathf.Abs(source2Sensivity - (-1)) < 0.01f)
					{
						configSource = "-";
					}
					else
					{
						configSource = source2Sensivity.ToString(CultureInfo.InvariantCulture) + "*";
					}
					
					if (source2 != null)
					{ 
						newConfig += ";source2=" + (source2Type == InputSource.SOURCE_TYPE_GINPUT ? string.Empty : (source2Type == InputSource.SOURCE_TYPE_UNITY ? "unity:" : (source2Type == InputSource.SOURCE_TYPE_KEY ? "key:" : string.Empty))) + configSource + source2;
					}
					if (source2 != null)
					{
						if (clamp2Type > 0)
						{
							newConfig += ";clamp2=+";
						}
						else if (clamp2Type < 0)
						{
							newConfig += ";clamp2=-";
						}
					}

					if (Mathf.Abs(source3Sensivity - 1) < 0.01f)
					{
						configSource = string.Empty;
					}
					else if (Mathf.Abs(source3Sensivity - (-1)) < 0.01f)
					{
						configSource = "-";
					}
					else
					{
						configSource = source3Sensivity.ToString(CultureInfo.InvariantCulture) + "*";
					}
					
					if (source3 != null)
					{ 
						newConfig += ";source3=" + (source3Type == InputSource.SOURCE_TYPE_GINPUT ? string.Empty : (source3Type == InputSource.SOURCE_TYPE_UNITY ? "unity:" : (source3Type == InputSource.SOURCE_TYPE_KEY ? "key:" : string.Empty))) + configSource + source3;
					}
					if (source3 != null)
					{
						if (clamp3Type > 0)
						{
							newConfig += ";clamp3=+";
						}
						else if (clamp3Type < 0)
						{
							newConfig += ";clamp3=-";
						}
					}
				}
				else
				{
					string configSource;

					configSource = string.Empty;
					if (Mathf.Abs(sourceSensivity - 1) < 0.01f)
					{
						configSource = string.Empty;
					}
					else if (Mathf.Abs(sourceSensivity - (-1)) < 0.01f)
					{
						configSource = ";" + prefix + "1inverted=true";
					}
					else
					{
						configSource = ";" + prefix + "1sensivity=" + sourceSensivity.ToString(CultureInfo.InvariantCulture);
					}
				
					newConfig = "type=axis;source1=" + source + configSource + (sourceType == InputSource.SOURCE_TYPE_GINPUT ? string.Empty : (sourceType == InputSource.SOURCE_TYPE_UNITY ? ";" + prefix + "1useunity=true" : (sourceType == InputSource.SOURCE_TYPE_KEY ? ";" + prefix + "1usekey=true" : string.Empty)));
				
					if (clampType > 0)
					{
						newConfig += ";" + prefix + "1clamp=+";
					}
					else if (clampType < 0)
					{
						newConfig += ";" + prefix + "1clamp=-";
					}
				
					if (Mathf.Abs(source2Sensivity - 1) < 0.01f)
					{
						configSource = string.Empty;
					}
					else if (Mathf.Abs(source2Sensivity - (-1)) < 0.01f)
					{
						configSource = ";" + prefix + "2inverted=true";
					}
					else
					{
						configSource = ";" + prefix + "2sensivity=" + source2Sensivity.ToString(CultureInfo.InvariantCulture);
					}
					
					if (source2 != null)
					{
						newConfig += ";source2=" + source2 + configSource + (source2Type == InputSource.SOURCE_TYPE_GINPUT ? string.Empty : (source2Type == InputSource.SOURCE_TYPE_UNITY ? ";" + prefix + "2useunity=true" : (source2Type == InputSource.SOURCE_TYPE_KEY ? ";" + prefix + "2usekey=true" : string.Empty)));
					}
					if (source2 != null)
					{
						if (clamp2Type > 0)
						{
							newConfig += ";" + prefix + "2clamp=+";
						}
						else if (clamp2Type < 0)
						{
							newConfig += ";" + prefix + "2clamp=-";
						}
					}

					if (Mathf.Abs(source3Sensivity - 1) < 0.01f)
					{
						configSource = string.Empty;
					}
					else if (Mathf.Abs(source3Sensivity - (-1)) < 0.01f)
					{
						configSource = ";" + prefix + "3inverted=true";
					}
					else
					{
						configSource = ";" + prefix + "3sensivity=" + source3Sensivity.ToString(CultureInfo.InvariantCulture);
					}
					
					if (source3 != null)
					{
						newConfig += ";source3=" + source3 + configSource + (source3Type == InputSource.SOURCE_TYPE_GINPUT ? string.Empty : (source3Type == InputSource.SOURCE_TYPE_UNITY ? ";" + prefix + "3useunity=true" : (source3Type == InputSource.SOURCE_TYPE_KEY ? ";" + prefix + "3usekey=true" : string.Empty)));
					}
					if (source3 != null)
					{
						if (clamp3Type > 0)
						{
							newConfig += ";" + prefix + "3clamp=+";
						}
						else if (clamp3Type < 0)
						{
							newConfig += ";" + prefix + "3clamp=-";
						}
					}
				}
			}

			// The absolute values are written on every call as the bool's ToString text; the
			// parser above takes these values from the referenced inputs, not from these keys.
			newConfig += ";absolute1=" + this.sourceAbsolute.ToString();
			newConfig += ";absolute2=" + this.source2Absolute.ToString();
			newConfig += ";absolute3=" + this.source3Absolute.ToString();
			// Bounds equal to the ±100000000 defaults are left out, so a config with only min=0
			// writes back only min.
			if ((outputClamp) && (outputClampMin > -100000000.0))
			{
				newConfig += ";min=" + outputClampMin.ToString(CultureInfo.InvariantCulture);
			}
			if ((outputClamp) && (outputClampMax < 100000000.0))
			{
				newConfig += ";max=" + outputClampMax.ToString(CultureInfo.InvariantCulture);
			}
			// filter is written only when it actually smooths, that is, when it is below 1.
			if (filterCoef < 1)
			{
				newConfig += ";filter=" + filterCoef.ToString(CultureInfo.InvariantCulture);
			}
			if (flags.Length > 0)
			{
				newConfig += ";flags=" + flags;
			}

			newConfig = GInputHelper.configMerge(newConfig, configString);
			return newConfig;
		}
		
		// --- GInput mapping methods
		
		public bool implementsGetAxis(string inputName)
		{
			// Reports support for every input name.
			return true;
		}
		
		public bool SetAxis(string inputName, float newValue)
		{
			// GetAxis overwrites this at its start unless outputAbsolute is set, so without that
			// flag a SetAxis call has no effect on the next reading.
			lastAxisValue = newValue;
			return true;
		}
		
		public float GetAxis(string inputName)
		{
			try
			{
				// Reset on each call; absolute sources assign to it rather than adding.
				lastAxisValue_absolute = 0;

				// With outputAbsolute the accumulator is kept, so each call adds the current
				// source values on top of the previous total.
				if (!outputAbsolute)
				{
					lastAxisValue = 0;
				}

				// Absolute sources are evaluated in the order 3, 2, 1, and each assignment
				// replaces the last, so when several are absolute the first source's value wins.
				if ((source3Absolute) && (source3 != null))
				{
					switch (source3Type)
					{
						default:
						case InputSource.SOURCE_TYPE_GINPUT:
							lastAxisValue_absolute = source3Sensivity * clampValue(GInput.GetAxis(source3), clamp3Type);
							break;
						case InputSource.SOURCE_TYPE_UNITY:
							lastAxisValue_absolute = source3Sensivity * clampValue(Input.GetAxis(source3), clamp3Type);
							break;
						case InputSource.SOURCE_TYPE_KEY:
							lastAxisValue_absolute = source3Sensivity * clampValue(Input.GetKey(source3) ? 1.0f : 0.0f, clamp3Type);
							break;
					}
				}
				if ((source2Absolute) && (source2 != null))
				{
					switch (source2Type)
					{
						default:
						case InputSource.SOURCE_TYPE_GINPUT:
							lastAxisValue_absolute = source2Sensivity * clampValue(GInput.GetAxis(source2), clamp2Type);
							break;
						case InputSource.SOURCE_TYPE_UNITY:
							lastAxisValue_absolute = source2Sensivity * clampValue(Input.GetAxis(source2), clamp2Type);
							break;
						case InputSource.SOURCE_TYPE_KEY:
							lastAxisValue_absolute = source2Sensivity * clampValue(Input.GetKey(source2) ? 1.0f : 0.0f, clamp2Type);
							break;
					}
				}
				if (sourceAbsolute)
				{
					switch (sourceType)
					{
					default:
					case InputSource.SOURCE_TYPE_GINPUT:
						lastAxisValue_absolute = sourceSensivity * clampValue(GInput.GetAxis(source), clampType);
						break;
					case InputSource.SOURCE_TYPE_UNITY:
						lastAxisValue_absolute = sourceSensivity * clampValue(Input.GetAxis(source), clampType);
						break;
					case InputSource.SOURCE_TYPE_KEY:
						lastAxisValue_absolute = sourceSensivity * clampValue(Input.GetKey(source) ? 1.0f : 0.0f, clampType);
						break;
					}
				}
				// Non-absolute sources add to lastAxisValue. For example, "Horizontal" at 0.5 with
				// sensitivity 2, plus a pressed key source with sensitivity -1, gives 0.5*2 + 1*-1
				// = 0.
				if (!sourceAbsolute)
				{
					switch (sourceType)
					{
						default:
						case InputSource.SOURCE_TYPE_GINPUT:
							lastAxisValue += sourceSensivity * clampValue(GInput.GetAxis(source), clampType);
							break;
						case InputSource.SOURCE_TYPE_UNITY:
							lastAxisValue += sourceSensivity * clampValue(Input.GetAxis(source), clampType);
							break;
						case InputSource.SOURCE_TYPE_KEY:
							lastAxisValue += sourceSensivity * clampValue(Input.GetKey(source) ? 1.0f : 0.0f, clampType);
							break;
					}
				}
				
				
				
				if ((!source2Absolute) && (source2 != null))
				{
					switch (source2Type)
					{
						default:
						case InputSource.SOURCE_TYPE_GINPUT:
							lastAxisValue += source2Sensivity * clampValue(GInput.GetAxis(source2), clamp2Type);
							break;
						case InputSource.SOURCE_TYPE_UNITY:
							lastAxisValue += source2Sensivity * clampValue(Input.GetAxis(source2), clamp2Type);
							break;
						case InputSource.SOURCE_TYPE_KEY:
							lastAxisValue += source2Sensivity * clampValue(Input.GetKey(source2) ? 1.0f : 0.0f, clamp2Type);
							break;
					}
				}
				
				if ((!source3Absolute) && (source3 != null))
				{
					switch (source3Type)
					{
						default:
						case InputSource.SOURCE_TYPE_GINPUT:
							lastAxisValue += source3Sensivity * clampValue(GInput.GetAxis(source3), clamp3Type);
							break;
						case InputSource.SOURCE_TYPE_UNITY:
							lastAxisValue += source3Sensivity * clampValue(Input.GetAxis(source3), clamp3Type);
							break;
						case InputSource.SOURCE_TYPE_KEY:
							lastAxisValue += source3Sensivity * clampValue(Input.GetKey(source3) ? 1.0f : 0.0f, clamp3Type);
							break;
					}
				}

				// Combines the absolute base with the summed relative part; an absolute 0.3 plus a
				// relative 0.2 gives 0.5 before clamping.
				lastAxisValue_absolute += lastAxisValue;

				if (outputClamp)
				{
					// With min=0 and max=1, a total of 1.4 becomes 1 and a total of -0.2 becomes
					// 0.
					if (lastAxisValue_absolute < outputClampMin) lastAxisValue_absolute = outputClampMin;
					if (lastAxisValue_absolute > outputClampMax) lastAxisValue_absolute = outputClampMax;
				}
				
				// Exponential smoothing: with filterCoef 0.25 and a constant input of 1 starting
				// from 0, successive outputs are 0.25, 0.4375, then 0.578125. With filterCoef 1
				// the output equals the current value.
				filterValue = (1 - filterCoef) * filterValue + filterCoef * lastAxisValue_absolute;
				
				return filterValue;
			}
			catch (Exception exc)
			{
				string ignore = exc.ToString(); // Omit silly compiler warning
			}
			// Reached only after an exception from a source read; it returns
			// lastAxisValue_absolute as it stood at that moment, unclamped and unfiltered, and
			// filterValue is left unchanged.
			return lastAxisValue_absolute;
		}	
	}
}
