using UnityEngine;
using System.Globalization;

namespace com.cytanor.InputManager
{
    /// <summary>
    /// This class provides small tools for parsing values and config strings.
    /// </summary>
    public class GInputHelper
    {

        //
        // FORMATS
        //

        /// <summary>
        /// Parse a floating point value, falling back to a specified value if the input string has
        /// invalid format.
        /// </summary>
        /// <param name="inputText">the string we want to parse</param>
        /// <param name="defaultValue">a value to use if inputText is null or not a
        /// float-parsable string</param>
        /// <returns>a parsed or defaulted value</returns>
        public static float parseFloat(string inputText, float defaultValue)
        {
            float value;
            // The invariant culture reads "0.4" alike on every machine, as the config strings are
            // written with it. Null input makes TryParse return false, which yields defaultValue.
            if (float.TryParse(inputText, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out value))
            {
                return value;
            }
            return defaultValue;
        }

        /// <summary>
        /// Parse an integer value, falling back to a specified value if the input string has
        /// invalid format.
        /// </summary>
        /// <param name="inputText">the string we want to parse</param>
        /// <param name="defaultValue">a value to use if inputText is null or not an
        /// integer-parsable string</param>
        /// <returns>a parsed or defaulted value</returns>
        public static int parseInt(string inputText, int defaultValue)
        {
            int iValue;
            // int.TryParse returns false for null, for non-numeric text and for values outside the
            // int range, e.g. "3000000000"; all of these yield defaultValue.
            if (int.TryParse(inputText, out iValue))
            {
                return iValue;
            }
            return defaultValue;
        }

        /// <summary>
        /// Parses a boolean value from a string, fallback to a default value is string
        /// not recognized
        /// </summary>
        /// <param name="value">a string to parse</param>
        /// <param name="defaultValue">a value to use if value is null or not a
        /// recognized string</param>
        /// <returns>true or false</returns>
        public static bool ToBool(string value, bool defaultValue) {
            if (value == null)
            {
                return defaultValue;
            }
            // Matching ignores case, so "ON", "True" and "oFF" are all recognised; anything else,
            // such as "yes" or "2", falls back to defaultValue.
            switch (value.ToLower()) {
                case "true":
                case "on":
                case "1":
                // The empty string counts as true so that a bare key such as "hue" in
                // "hue;brightness=0.4" reads as true: configGetValueString returns "" for it, and
                // configGetValueBool passes that here.
                case "":
                    return true;
                case "false":
                case "off":
                case "0":
                    return false;
            }
            return defaultValue;
        }

        /// <summary>
        /// Parses a boolean value from a string, fallback to false if string not recognized
        /// </summary>
        /// <param name="value">a string to parse</param>
        /// <returns>true or false</returns>
        public static bool ToBool(string value)
        {
            // A null or unrecognised value gives false; "" still gives true.
            return ToBool(value, false);
        }

        /// <summary>
        /// Parses a sign value from a string, fallback to a default value is string
        /// not recognized
        /// </summary>
        /// <param name="value">a string to parse</param>
        /// <param name="defaultSign">a sign to use if inputText is null or not a recognized string</param>
        /// <returns>-1, 0 or +1</returns>
        public static int ToSign(string value, int defaultSign)
        {
            if (value == null)
            {
                return defaultSign;
            }
            // Matching ignores case, and "" maps to 0, so signToString's output for 0 parses back
            // to 0. Note that "1" is positive but "+" alone is too, while "2" falls back to
            // defaultSign.
            switch (value.ToLower())
            {
                case "":
                case "neutral":
                case "disabled":
                case "none":
                case "0":
                    return 0;
                case "+":
                case "positive":
                case "+1":
                case "1":
                    return 1;
                case "-":
                case "negative":
                case "-1":
                    return -1;
            }
            return defaultSign;
        }

        /// <summary>
        /// Parses a sign value from a string, fallback to 0 if string not recognized
        /// </summary>
        /// <param name="value">a string to parse</param>
        /// <returns>-1, 0 or +1</returns>
        public static int ToSign(string value)
        {
            // A null or unrecognised value gives 0, the same as "".
            return ToSign(value, 0);
        }

        /// <summary>
        /// Converts an integer value representing a sign to a string
        /// </summary>
        /// <param name="value">-1, 0, +1...</param>
        /// <returns>-, (empty string), + ...</returns>
        public static string signToString(int value) {
            // Only the sign is kept: 5 gives "+" and -3 gives "-". The output for -1, 0 and 1
            // round-trips through ToSign.
            if (value > 0) {
                return "+";
            } else if (value < 0) {
                return "-";
            } else {
                return "";
            }
        }

        //
        // CONFIG FILE READING
        //

        // config splitters
        static char[] configSplitPairs = new char[] { ';' };
        /// <summary>
        /// Index 0 of each splitter is also used as the joiner when strings are written back, which
        /// keeps the reading and writing sides consistent.
        /// </summary>
        static char[] configSplitKeyValue = new char[] { '=' };

        /// <summary>
        /// Splits a config string to key=value(?) pairs
        /// </summary>
        /// <param name="configString">e.g. brightness=20;contrast=5 (without keyword)</param>
        public static string[] configGetPairs(string configString)
        {
            if (configString == null)
                return null;

            // Empty entries are kept: "a;;b;" gives { "a", "", "b", "" }, and every reader sees
            // each "" as a pair with an empty key.
            return configString.Split(configSplitPairs);
        }

        /// <summary>
        /// Splits a "key=value" string into parts
        /// </summary>
        /// <param name="configPair">e.g. "brightness=20"</param>
        /// <returns>e.g. { "brightness", "20" }</returns>
        public static string[] configGetKeyValue(string configPair)
        {
            if (configPair == null)
                return null;

            // There is no split limit, so "a=b=c" gives { "a", "b", "c" }, and callers read only
            // index 1 ("b"). A non-null input always yields at least one element; "" gives { "" }.
            return configPair.Split(configSplitKeyValue);
        }

        #region Functions to read a config string for values.

        /// <summary>
        /// Build an array of all the keys (excluding values) of a config string.
        /// Note that if you pass checkValues as true, the keys will be excluded if they have
        /// a value set to false.
        /// e.g. "brightness=20;saturation;hue=false" will create an array { "brightness", "saturation" },
        ///      with checkValues as false it would have created { "brightness", "saturation", "hue" }
        /// </summary>
        /// <param name="configString">a config string to parse</param>
        /// <param name="checkValues">if true, exclude keys whose values are set to false</param>
        /// <returns>the array of all keys, or an empty array if configString is null</returns>
        public static string[] configGetKeys(string configString, bool checkValues)
        {
            if (configString == null)
            {
                // An empty array is returned rather than null, so callers can loop over the result
                // without a check.
                return new string[] { };
            }
            string[] pairs = configGetPairs(configString);

            string[] pairWords;
            int count = pairs.Length;
            // Without checkValues, every pair, including empty ones, contributes its key, so no
            // counting pass is needed.
            if (checkValues) {
                count = 0;
                for (int i = 0; i < pairs.Length; ++i) {
                    pairWords = configGetKeyValue(pairs[i]);
                    if (pairWords.Length > 1) {
                        // it has a value
                        if (ToBool(pairWords[1], true))
						    ++count;
                    }
                    else
                    {
                        // no value implies true
                        ++count;
                    }
                }
            }

            // The first pass sized the array exactly, so the keep/skip tests in this loop must
            // stay the same as in the counting loop above. If they differ, the array ends with
            // null slots or overflows.
            string[] output = new string[count];
            count = 0;
            for (int i = 0; i < pairs.Length; ++i)
            {
                pairWords = configGetKeyValue(pairs[i]);
                if (checkValues)
                {
                    if (pairWords.Length > 1)
                    {
                        // it has a value
                        if (ToBool(pairWords[1], true))
                        {
                            output[count] = pairWords[0];
                            ++count;
                        }
                    }
                    else
                    {
                        // no value implies true
                        output[count] = pairWords[0];
                        ++count;
                    }
                } else {
                    output[count] = pairWords[0];
                    ++count;
                }
            }

            return output;
        }

        /// <summary>
        /// Check wether a configString has a given value
        /// </summary>
        /// <param name="configString">e.g. "brightness=20;saturation;hue=20"</param>
        /// <param name="valueName">e.g. "saturation"</param>
        /// <returns>true if set to any value whatsover, false otherwise</returns>
        public static bool configHasValue(string configString, string valueName)
        {
            if (configString == null)
                return false;

            string[] pairs = configGetPairs(configString);

            int i;
            string[] wordsLocal;
            for (i = 0; i < pairs.Length; ++i)
            {
                wordsLocal = configGetKeyValue(pairs[i]);
                // This is true even when the value is "false" or "0"; only the key's presence
                // matters.
                if (wordsLocal.Length >= 1 && wordsLocal[0].Equals(valueName))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Checks wether a value (subValue) has another value (subValueName) as part of it using a custom separator.
        /// e.g. we have a value of "xbox controller button a|keypad|6" and we want to check if it has
        /// "joystick" in it. So using the separator '|' we can split the string to "xbox controller button a" "keypad" 6,
        /// then check if any of the splits has the value "joystick".
        /// </summary>
        public static bool configHasSubValue(string valueString, string subValueName, char separator)
        {
            if (valueString == null)
                return false;

            string[] valueStrings = valueString.Split(separator);
            for (int i = 0; i < valueStrings.Length; ++i)
            {
                // Each piece is trimmed but subValueName is not, and the comparison is
                // case-sensitive. With '|', "keypad | 6" matches "keypad" but not " keypad".
                if (valueStrings[i].Trim().Equals(subValueName))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Gets a value of a given property of a config string, e.g. jump out of
        /// "mode;jump=1;amount=0.4;player=(any)". Note if you want to find an amount that is
        /// supposed to be there but it is missing, pass in null as the defaultValue - in this
        /// case if configValue has it it will still be returned, just it would return
        /// null if the amount is not there.
        /// </summary>
        /// <param name="configString">a string to use to parse</param>
        /// <param name="valueName">name of the value inside the config string,
        /// e.g. "jump" in "mode;jump=1;amount=0.4;player=(any)"</param>
        /// <param name="defaultValue">a value to return if configString is null or does
        /// not contain the value to parse</param>
        /// <returns>the String after the '=', if there is one, or an empty string if but no
        /// value requested is found; defaultValue if the value is not found in the string, or
        /// if the configString is null</returns>
        public static string configGetValueString(string configString, string valueName, string defaultValue)
        {
            if (configString == null)
                return defaultValue;

            string[] pairs = configGetPairs(configString);

            int i;
            string[] wordsLocal;
            for (i = 0; i < pairs.Length; ++i)
            {
                wordsLocal = configGetKeyValue(pairs[i]);
                // Keys are compared exactly: case-sensitive and untrimmed, so " jump" or "Jump"
                // does not match "jump". The first matching pair wins, and later duplicates are
                // ignored.
                if (wordsLocal.Length >= 1 && wordsLocal[0].Equals(valueName))
                {
                    if (wordsLocal.Length > 1)
                    {
                        return wordsLocal[1];
                    }
                    else
                    {
                        // A bare key returns "" rather than null, so callers can tell "present
                        // without a value" apart from "absent".
                        return "";
                    }
                }
            }

            return defaultValue;
        }
        /// <summary>
        /// Gets a value of a given property of a config string, e.g. jump out of
        /// "mode;jump=1;amount=0.4;player=(any)". Differs from the above in that instead of
        /// taking in a default value, it returns null.
        /// </summary>
        /// <param name="configString">a string to use to parse</param>
        /// <param name="valueName">name of the value inside the config string,
        /// e.g. "jump" in "mode;jump=1;amount=0.4;player=(any)"</param>
        /// <returns>the String after the '=', if there is one, or an empty string if but no
        /// value requested is found; null if the value is not found in the string, or
        /// if the configString is null</returns>
        public static string configGetValueString(string configString, string valueName)
        {
            return configGetValueString(configString, valueName, null);
        }
        /// <summary>
        /// Get a floating point value of a given property of a config string.
        /// </summary>
        /// <param name="configString">a string to use to parse</param>
        /// <param name="valueName">name of the value inside the config string,
        /// e.g. "amount" in "mode;jump=1;amount=0.4;player=(any)"</param>
        /// <param name="defaultValue">a value to return if configString is null or
        /// does not contain the value to parse</param>
        /// <returns>value of that property, or defaultValue if any of the above holds true.
        /// If the property is found and has no parsable value, returns defaultValue.</returns>
        public static float configGetValueFloat(string configString, string valueName, float defaultValue)
        {
            if (configString == null)
                return defaultValue;

            // A bare key comes back as "", which does not parse and so yields defaultValue.
            var value = configGetValueString(configString, valueName, null);
            if (value == null)
                return defaultValue;

            return parseFloat(value, defaultValue);
        }
        /// <summary>
        /// Gets a floating point value of a given property of a config string, e.g. amount out of
        /// "mode;jump=1;amount=0.4;player=(any)". Like the above;
        /// fallbacks to 0 if value is not present.
        /// </summary>
        /// <param name="configString">a string to use to parse</param>
        /// <param name="valueName">name of the value inside the config string,
        /// e.g. "amount" in "mode;jump=1;amount=0.4;player=(any)"</param>
        /// <returns>value of that property, or 0f if any of the above holds true.</returns>
        public static float configGetValueFloat(string configString, string valueName)
        {
            return configGetValueFloat(configString, valueName, 0f);
        }
        /// <summary>
        /// Gets a integer value of a given property of a config string.
        /// </summary>
        /// <param name="configString">a string to use to parse</param>
        /// <param name="valueName">name of the value inside the config string,
        /// e.g. "amount" in "mode;jump=1;amount=0.4;player=(any)"</param>
        /// <param name="defaultValue">a value to return if configString is null or
        /// does not contain the value to parse</param>
        /// <returns>value of that property, or defaultValue if any of the above holds true.
        /// If the property is found and has no parsable value, returns defaultValue.</returns>
        public static int configGetValueInt(string configString, string valueName, int defaultValue)
        {
            if (configString == null)
                return defaultValue;

            // A bare key comes back as "", which does not parse and so yields defaultValue.
            var value = configGetValueString(configString, valueName, null);
            if (value == null)
                return defaultValue;

            return parseInt(value, defaultValue);
        }
        /// <summary>
        /// Gets an integer value of a given property of a config string. Like the above;
        /// fallbacks to 0 if value is not present.
        /// </summary>
        /// <param name="configString">a string to use to parse</param>
        /// <param name="valueName">name of the value inside the config string,
        /// e.g. "amount" in "mode;jump=1;amount=0.4;player=(any)"</param>
        /// <returns>value of that property, or 0 if any of the above holds true.</returns>
        public static int configGetValueInt(string configString, string valueName)
        {
            return configGetValueInt(configString, valueName, 0);
        }
        /// <summary>
        /// Gets a bool value of a given property of a config string, e.g. jump out of
        /// "mode;jump=1;amount=0.4;player=(any)". Falls back to defaultValue if the value is
        /// not in the config string or not recognized. Note: if value is present but does not
        /// have a value set (e.g. "hue" in "hue;brightness=0.4"), returns true.
        /// </summary>
        /// <param name="configString">a string to use to parse</param>
        /// <param name="valueName">name of the value inside the config string,
        /// e.g. "jump" in "mode;jump=1;amount=0.4;player=(any)"</param>
        /// <param name="defaultValue">a value to return if configString is null or does not contain
        /// the value to parse</param>
        /// <returns>value of that property, or defaultValue if any of the above holds true.
        /// If the property is found and has no value, reports true.</returns>
        public static bool configGetValueBool(string configString, string valueName, bool defaultValue)
        {
            if (configString == null)
                return defaultValue;

            var value = configGetValueString(configString, valueName, null);
            // A missing key gives null here, and ToBool maps null to defaultValue. An unrecognised
            // value also gives defaultValue.
            return ToBool(value, defaultValue);
        }
        /// <summary>
        /// Get a bool value of a given property of a config string. Differs from the above in that
        /// falls back to false if there is no value.
        /// Note: if value is present but does not have a value set (e.g. "hue" in
        /// "hue;brightness=0.4"), returns true.
        /// </summary>
        /// <param name="configString">a string to use to parse</param>
        /// <param name="valueName">name of the value inside the config string,
        /// e.g. "jump" in "mode;jump=1;amount=0.4;player=(any)"</param>
        /// <returns>value of that property, or false if any of the above holds true.
        /// If the property is found and has no value, reports true.</returns>
        public static bool configGetValueBool(string configString, string valueName)
        {
            return configGetValueBool(configString, valueName, false);
        }

        /// <summary>
        /// Sets a specific value of a configuration string to a specific value
        /// </summary>
        /// <param name="configString">a string to use to parse</param>
        /// <param name="valueName">name of the value inside the config string,
        /// e.g. "jump" in "mode;jump=1;amount=0.4;player=(any)"</param>
        /// <param name="valueValue">value to set the valueName to</param>
        /// <returns>a new string with the value changed</returns>
        public static string configSetValueString(string configString, string valueName, string valueValue)
        {
            string[] pairs = configGetPairs(configString);

            int i;
            string[] wordsLocal;
            bool changeStarted = false;
            // Every pair with this key is rewritten, not only the first one. An empty valueValue
            // writes a bare key, which later reads back as "" and as true from configGetValueBool.
            for (i = 0; i < pairs.Length; ++i)
            {
                wordsLocal = configGetKeyValue(pairs[i]);
                if (wordsLocal.Length >= 1 && wordsLocal[0].Equals(valueName))
                {
                    changeStarted = true;
                    if (valueValue.Length > 0)
                    {
                        pairs[i] = valueName + configSplitKeyValue[0] + valueValue;
                    }
                    else
                    {
                        pairs[i] = valueName;
                    }
                }
            }
            if (changeStarted)
            {
                // The pairs are rejoined in their original order with the same ';' used for
                // splitting, so only the matched pairs change.
                string tmpOutput = "";
                for (i = 0; i < pairs.Length; ++i)
                {
                    if (i > 0)
                    {
                        tmpOutput = tmpOutput + configSplitPairs[0] + pairs[i];
                    }
                    else
                    {
                        tmpOutput += pairs[i];
                    }
                }
                return tmpOutput;
            }
            // When the key is absent it is appended at the end, e.g. setting "b" to "2" in "a=1"
            // gives "a=1;b=2".
            if (valueValue.Length > 0)
            {
                return configString + configSplitPairs[0] + valueName + configSplitKeyValue[0] + valueValue;
            }
            return configString + configSplitPairs[0] + valueName;
        }

        /// <summary>
        /// Merges two config strings so that keys in prioritary win. Pairs from secondary whose key
        /// is not in prioritary are appended in their own order, e.g. ("a=1;b=2", "b=5;c=3") gives
        /// "a=1;b=2;c=3". If one side is null, the other is returned as it is.
        /// </summary>
        public static string configMerge(string prioritary, string secondary)
        {
            if (prioritary == null && secondary == null)
            {
                return null;
            }
            if (prioritary == null)
            {
                return secondary;
            }
            if (secondary == null)
            {
                return prioritary;
            }

            string[] pairs1 = prioritary.Split(configSplitPairs);
            string[] words1;

            string[] pairs2 = secondary.Split(configSplitPairs);
            string[] words2;

            string tmpAdd = "";

            int j;
            for (j = 0; j < pairs2.Length; ++j)
            {
                words2 = configGetKeyValue(pairs2[j]);

                // Pairs from secondary with an empty key, such as those from "a;;b", are never
                // carried over.
                if (words2.Length >= 1 && words2[0].Length > 0)
                {
                    bool doAdd = true;
                    for (int i = 0; i < pairs1.Length; ++i)
                    {
                        words1 = configGetKeyValue(pairs1[i]);
                        if (words2.Length >= 1 && words2[0].Equals(words1[0]))
                        {
                            doAdd = false;
                        }
                    }
                    if (doAdd == true)
                    {
                        tmpAdd = tmpAdd + configSplitPairs[0] + pairs2[j];
                    }
                }
            }

            // prioritary is kept verbatim; tmpAdd already starts with ';' for each appended pair.
            return  prioritary + tmpAdd;
        }
        /// <summary>
        /// Returns the pairs of from whose key does not appear in what; the values in what are
        /// ignored. For example, ("a=1;b=2;c", "b=9") gives "a=1;c". The result is "" when every
        /// key is removed.
        /// </summary>
        public static string configExtract(string from, string what)
        {

            string[] pairs1 = from.Split(configSplitPairs);
            string[] words1;

            string[] pairs2 = what.Split(configSplitPairs);
            string[] words2;

            string tmpAdd = "";

            for (int i = 0; i < pairs1.Length; ++i)
            {
                words1 = configGetKeyValue(pairs1[i]);
                if (words1.Length >= 1)
                {
                    bool doAdd = true;
                    for (int j = 0; j < pairs2.Length; ++j)
                    {
                        words2 = configGetKeyValue(pairs2[j]);
                        if (words2.Length >= 1 && words1[0].Equals(words2[0]))
                        {
                            doAdd = false;
                            break;
                        }
                    }
                    if (doAdd == true)
                    {
                        // The separator is only added between kept pairs, so the result never
                        // starts with ';'.
                        if (tmpAdd.Length > 0)
                            tmpAdd = tmpAdd + configSplitPairs[0] + pairs1[i];
                        else
                            tmpAdd = pairs1[i];
                    }
                }
            }

            return tmpAdd;
        }

        #endregion

        //
        // SOURCE TRANSLATION
        //

        #region Source type characters and strings back and forth.

        /// <summary>
        /// get a string form from a source type
        /// </summary>
        /// <param name="sourceType">one of SOURCE_TYPE_*</param>
        /// <returns>a string form</returns>
        public static string sourceTypeToString(int sourceType)
        {
            switch (sourceType)
            {
                // Unknown source type values fall through to "ginput", so this never returns null.
                case InputSource.SOURCE_TYPE_GINPUT:
                default:
                    return "ginput";
                case InputSource.SOURCE_TYPE_UNITY:
                    return "unity";
                case InputSource.SOURCE_TYPE_KEY:
                    return "key";
            }
        }

        /// <summary>
        /// get a string form from a source type; if it's a "ginput" it's ""; "unity" is "unity:";
        /// "key" is "key:"
        /// </summary>
        /// <param name="sourceType">one of SOURCE_TYPE_*</param>
        /// <param name="defaultWithoutPrefix"> if checking for the string is for intepretting a unity key,
        /// this is SOURCE_TYPE_UNITY; otherwise it's SOURCE_TYPE_GINPUT (this is to make test for .
        /// unity:space only return space when checked for keys; without this, having a unity:space in
        /// ginput string definitions wolud be a problem
        /// </param>
        public static string sourceTypeToStringPrefix(int sourceType, int defaultWithoutPrefix)
        {
            switch (sourceType)
            {
                // The prefix is left out only when sourceType equals defaultWithoutPrefix: (UNITY,
                // UNITY) gives "" and (UNITY, GINPUT) gives "unity:". An unknown sourceType gives
                // "ginput:" unless it equals defaultWithoutPrefix.
                case InputSource.SOURCE_TYPE_GINPUT:
                default:
                    return defaultWithoutPrefix == sourceType ? "" : "ginput:";
                case InputSource.SOURCE_TYPE_UNITY:
                    return defaultWithoutPrefix == sourceType ? "" : "unity:";
                case InputSource.SOURCE_TYPE_KEY:
                    return defaultWithoutPrefix == sourceType ? "" : "key:";
            }
        }

        /// <summary>
        /// get a source type from a string form
        /// </summary>
        /// <param name="sourceTypeString"> a string; "ginput" -> SOURCE_TYPE_GINPUT, "unity" -> SOURCE_TYPE_UNITY,
        /// "key" -> SOURCE_TYPE_KEY</param>
        /// <param name="defaultSourceType">a value to return if none of the above
        /// strings</param>
        /// <returns>a value for SOURCE_TYPE_*</returns>
        public static int sourceTypeFromString(string sourceTypeString, int defaultSourceType)
        {
            // Matching is exact and case-sensitive, and takes the bare name without the colon;
            // "unity:" or "Unity" returns the default.
            switch (sourceTypeString)
            {
                case "ginput":
                    return InputSource.SOURCE_TYPE_GINPUT;
                case "unity":
                    return InputSource.SOURCE_TYPE_UNITY;
                case "key":
                    return InputSource.SOURCE_TYPE_KEY;
                default:
                    return defaultSourceType;
            }
        }
        /// <summary>
        /// get a source type from a string form
        /// </summary>
        /// <param name="sourceTypeString"> a string; "ginput" -> SOURCE_TYPE_GINPUT, "unity" -> SOURCE_TYPE_UNITY,
        /// "key" -> SOURCE_TYPE_KEY</param>
        /// <returns>a value for SOURCE_TYPE_*, 0 if none of the above strings</returns>
        public static int sourceTypeFromString(string sourceTypeString)
        {
            // 0 is returned for unrecognised strings, whichever source type it may coincide with.
            return sourceTypeFromString(sourceTypeString, 0);
        }

        /// <summary>
        /// get a source type from a source string that would use it, e.g. "unity:space" is a source type
        /// SOURCE_TYPE_UNITY and more; "space" is not a specific source type, so in this case
        /// defaultSourceType will be returned
        /// </summary>
        /// <param name="sourceString">a source string to parse</param>
        /// <param name="defaultSourceType">if sourceString is null or any other invalid character, alternative source
        /// type to use instead - this is the value returned by this method in that case</param>
        /// <returns>a integer source type value, either a sourceType* or defaultSourceType</returns>
        public static int sourceTypeFromSource(string sourceString, int defaultSourceType)
        {
            // An unrecognised defaultSourceType is normalised to SOURCE_TYPE_GINPUT, so this
            // method only ever returns one of the three SOURCE_TYPE_* values.
            switch (defaultSourceType)
            {
                case InputSource.SOURCE_TYPE_GINPUT:
                default:
                    defaultSourceType = InputSource.SOURCE_TYPE_GINPUT;
                    break;
                case InputSource.SOURCE_TYPE_UNITY:
                    defaultSourceType = InputSource.SOURCE_TYPE_UNITY;
                    break;
                case InputSource.SOURCE_TYPE_KEY:
                    defaultSourceType = InputSource.SOURCE_TYPE_KEY;
                    break;
            }

            if (sourceString == null) {
                return defaultSourceType;
            }
            // Prefixes must start at index 0 and match case exactly, so "Unity:space" or "x
            // unity:space" return the default.
            if (sourceString.IndexOf("ginput:") == 0)
            {
                return InputSource.SOURCE_TYPE_GINPUT;
            }
            else if (sourceString.IndexOf("unity:") == 0)
            {
                return InputSource.SOURCE_TYPE_UNITY;
            }
            else if (sourceString.IndexOf("key:") == 0)
            {
                return InputSource.SOURCE_TYPE_KEY;
            }

            return defaultSourceType;
        }
        /// <summary>
        /// get a straing with a source type discarded, e.g. from "unity:mouse x" it would make
        /// "mouse x"; in a case where a string wouldn't be connected to any source type, it just returns
        /// the string itself, e.g. "mouse x" is "mouse x"
        /// </summary>
        /// <param name="sourceString">a string to parse</param>
        /// <returns>new string without source type or old see above</returns>
        public static string sourceWithoutSourceType(string sourceString)
        {
            if (sourceString == null)
            {
                return null;
            }
            // Only one prefix is stripped: "unity:key:a" gives "key:a".
            if (sourceString.IndexOf("ginput:") == 0)
            {
                return sourceString.Substring("ginput:".Length);
            }
            else if (sourceString.IndexOf("unity:") == 0)
            {
                return sourceString.Substring("unity:".Length);
            }
            else if (sourceString.IndexOf("key:") == 0)
            {
                return sourceString.Substring("key:".Length);
            }
            return sourceString;
        }
        /// <summary>
        /// same as above, plus set the value of source type found
        /// </summary>
        /// <param name="sourceString">source string to parse</param>
        /// <param name="sourceType">this variable will be set to the source type found,
        /// e.g. SOURCE_TYPE_UNITY if "unity:space" is passed</param>
        public static string sourceWithoutSourceTypeAndSourceType(string sourceString, int defaultSourceType, out int sourceType)
        {
            if (sourceString == null)
            {
                // Unlike sourceTypeFromSource, defaultSourceType is passed through unchanged here,
                // even when it is not one of the SOURCE_TYPE_* values.
                sourceType = defaultSourceType;
                return null;
            }
            if (sourceString.IndexOf("ginput:") == 0)
            {
                sourceType = InputSource.SOURCE_TYPE_GINPUT;
                return sourceString.Substring("ginput:".Length);
            }
            else if (sourceString.IndexOf("unity:") == 0)
            {
                sourceType = InputSource.SOURCE_TYPE_UNITY;
                return sourceString.Substring("unity:".Length);
            }
            else if (sourceString.IndexOf("key:") == 0)
            {
                sourceType = InputSource.SOURCE_TYPE_KEY;
                return sourceString.Substring("key:".Length);
            }
            else
            {
                sourceType = defaultSourceType;
            }
            return sourceString;
        }
        /// <summary>
        /// get string without sensivity, all characters up to and including "*"
        /// are removed; otherwise a leading "-" is removed
        /// </summary>
        /// <param name="sourceString">a string to parse</param>
        /// <returns>new string or old if neither "*" nor a leading "-" is found</returns>
        public static string sourceWithoutSensivity(string sourceString)
        {
            if (sourceString == null)
            {
                return null;
            }
            // '*' is searched anywhere and takes priority over a leading '-'. Everything up to and
            // including the first '*' goes, e.g. "-0.5*mouse x" gives "mouse x" and "a*b*c" gives
            // "b*c".
            if (sourceString.IndexOf("*") >= 0)
            {
                return sourceString.Substring(sourceString.IndexOf("*") + "*".Length);
            }
            else if (sourceString.IndexOf("-") == 0)
            {
                // Only one leading '-' is removed, so "--a" gives "-a".
                return sourceString.Substring("-".Length);
            }
            
            return sourceString;
        }

        #endregion
    }
}
