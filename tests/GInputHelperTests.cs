/*
 * Checks GInputHelper's handling of config strings and source strings. A config is a ';'-separated
 * list of entries, each a bare key or key=value, and the tests read typed values from it, rewrite,
 * merge and extract entries, and list keys. A source string may start with a type prefix such as
 * "unity:" and may carry a sensitivity before a '*'. The tests check that the helpers take the
 * prefix and the sensitivity apart and name the source types in both directions.
 */
using System.Globalization;
using Xunit;
using H = com.cytanor.InputManager.GInputHelper;

namespace com.cytanor.InputManager.Tests
{
    public class GInputHelperTests
    {
        /// <summary>
        /// Short names for the three source type constants, so the InlineData rows stay readable.
        /// </summary>
        const int G = InputSource.SOURCE_TYPE_GINPUT, U = InputSource.SOURCE_TYPE_UNITY, K = InputSource.SOURCE_TYPE_KEY;

        // Reading values

        [Theory]
        [InlineData("mode;jump=1=x;jump=2", "jump", "1")]   // first match, index 1 only
        [InlineData("mode;jump=1", "mode", "")]             // bare key: "" not the default
        [InlineData("mode;Run=1; run=2", "run", "d")]       // missing: exact, untrimmed match
        [InlineData(null, "jump", "d")]
        public void GetValueString(string config, string key, string expected)
        {
            // The default "d" tells a missing key apart from a bare key, which reads as "".
            Assert.Equal(expected, H.configGetValueString(config, key, "d"));
        }

        [Fact]
        public void GetValueFloat()
        {
            var saved = CultureInfo.CurrentCulture;
            CultureInfo.CurrentCulture = new CultureInfo("de-DE");   // a decimal comma: configs still read "0.4"
            // Restored in finally so a failed assertion cannot leave the German culture on for
            // other tests.
            try
            {
                Assert.Equal(0.4f, H.configGetValueFloat("mode;amount=0.4", "amount", 9f));
                Assert.Equal(9f, H.configGetValueFloat("mode;amount=0.4", "mode", 9f));   // bare
                Assert.Equal(9f, H.configGetValueFloat("mode;amount=0.4", "size", 9f));   // missing
                Assert.Equal(9f, H.configGetValueFloat(null, "amount", 9f));
            }
            finally { CultureInfo.CurrentCulture = saved; }
        }

        [Fact]
        public void GetValueInt()
        {
            // Negative numbers are read, and a bare or missing key or a null config gives the
            // default 7.
            Assert.Equal(-42, H.configGetValueInt("mode;n=-42", "n", 7));
            Assert.Equal(7, H.configGetValueInt("mode;n=1", "mode", 7));    // bare
            Assert.Equal(7, H.configGetValueInt("mode;n=1", "m", 7));       // missing
            Assert.Equal(7, H.configGetValueInt(null, "n", 7));
        }

        [Fact]
        public void GetValueBool()
        {
            Assert.True(H.configGetValueBool("hue;brightness=0.4", "hue", false));   // bare key is true
            Assert.False(H.configGetValueBool("jump=off", "jump", true));
            Assert.False(H.configGetValueBool("jump=yes", "jump", false));          // unrecognised
            Assert.True(H.configGetValueBool("hue", "jump", true));                 // missing
            Assert.True(H.configGetValueBool(null, "jump", true));
        }

        // Parsing helpers

        [Theory]
        [InlineData("ON", true)]
        [InlineData("oFF", false)]
        public void ToBoolRecognised(string value, bool expected)
        {
            // The fallback is the opposite of the expected result, so a pass proves the word was
            // recognised, whatever its case.
            Assert.Equal(expected, H.ToBool(value, !expected));
        }

        [Fact]
        public void ToBoolFallback()
        {
            // Words other than on and off, and null, give back the fallback.
            Assert.True(H.ToBool("yes", true));
            Assert.False(H.ToBool("2", false));
            Assert.True(H.ToBool(null, true));
        }

        [Fact]
        public void ToSign()
        {
            // An empty string gives 0, positive and negative match in any case, and anything else,
            // null included, gives the default.
            Assert.Equal(0, H.ToSign("", 5));
            Assert.Equal(1, H.ToSign("Positive", 5));
            Assert.Equal(-1, H.ToSign("NEGATIVE", 5));
            Assert.Equal(5, H.ToSign("2", 5));
            Assert.Equal(-1, H.ToSign(null, -1));
        }

        [Fact]
        public void SignToString()
        {
            // Only the sign counts: any positive value gives "+", any negative "-", and zero "".
            Assert.Equal("+", H.signToString(5));
            Assert.Equal("-", H.signToString(-3));
            Assert.Equal("", H.signToString(0));
        }

        // Writing, merging, extracting

        [Theory]
        [InlineData("a=1;b=2", "a", "5", "a=5;b=2")]
        [InlineData("a=1;b;a=3", "a", "5", "a=5;b;a=5")]   // every match rewritten
        [InlineData("a=1;b=2", "b", "", "a=1;b")]          // empty value writes a bare key
        [InlineData("a=1", "b", "2", "a=1;b=2")]           // absent key appended
        [InlineData("a=1", "b", "", "a=1;b")]
        public void SetValueString(string config, string key, string value, string expected)
        {
            // Entries are rewritten in place and keep their order; an empty value leaves the key
            // bare.
            Assert.Equal(expected, H.configSetValueString(config, key, value));
        }

        [Theory]
        [InlineData("a=1;b=2", "b=5;c=3", "a=1;b=2;c=3")]
        [InlineData("a", "b;;=4;c", "a;b;c")]       // empty keys never carried over
        [InlineData(null, "x=1", "x=1")]
        [InlineData("x=1", null, "x=1")]
        [InlineData(null, null, null)]
        public void Merge(string prioritary, string secondary, string expected)
        {
            // The prioritary config wins on shared keys, so b=2 stays, and the secondary's new
            // keys follow in order; if one side is null the other comes back unchanged, and both
            // null give null.
            Assert.Equal(expected, H.configMerge(prioritary, secondary));
        }

        [Theory]
        [InlineData("a=1;b=2;c", "b=9", "a=1;c")]
        [InlineData("a=1;b=2", "a", "b=2")]   // no leading ';'
        public void Extract(string from, string what, string expected)
        {
            // Entries are removed by key alone: "b=9" removes b=2 whatever its value.
            Assert.Equal(expected, H.configExtract(from, what));
        }

        [Theory]
        [InlineData("brightness=20;saturation;hue=false", true, new[] { "brightness", "saturation" })]
        [InlineData("brightness=20;saturation;hue=false", false, new[] { "brightness", "saturation", "hue" })]
        [InlineData(null, true, new string[0])]
        public void GetKeys(string config, bool checkValues, string[] expected)
        {
            // With checkValues true, a key whose value reads false is left out, while bare keys
            // and other values stay; a null config gives an empty array.
            Assert.Equal(expected, H.configGetKeys(config, checkValues));
        }

        // Source types and sensitivity

        [Fact]
        public void SourceTypeNames()
        {
            // An unknown type number is named "ginput", and names are matched exactly, so "unity:"
            // with its colon falls back to the default 9.
            Assert.Equal("unity", H.sourceTypeToString(U));
            Assert.Equal("key", H.sourceTypeToString(K));
            Assert.Equal("ginput", H.sourceTypeToString(9));
            Assert.Equal(G, H.sourceTypeFromString("ginput", 9));
            Assert.Equal(U, H.sourceTypeFromString("unity", 9));
            Assert.Equal(K, H.sourceTypeFromString("key", 9));
            Assert.Equal(9, H.sourceTypeFromString("unity:", 9));
        }

        [Theory]
        [InlineData(G, G, "")]
        [InlineData(G, U, "ginput:")]
        [InlineData(U, U, "")]
        [InlineData(U, G, "unity:")]
        [InlineData(K, K, "")]
        [InlineData(K, G, "key:")]
        public void SourceTypeToStringPrefix(int type, int defaultWithoutPrefix, string expected)
        {
            // The prefix is empty when the type equals the default for unprefixed sources, and
            // "name:" otherwise.
            Assert.Equal(expected, H.sourceTypeToStringPrefix(type, defaultWithoutPrefix));
        }

        [Theory]
        [InlineData("ginput:x", K, G, "x")]
        [InlineData("unity:mouse x", G, U, "mouse x")]
        [InlineData("key:a", U, K, "a")]
        [InlineData("x unity:a", K, K, "x unity:a")]
        public void SourcePrefix(string source, int defaultType, int expectedType, string expectedRest)
        {
            // A prefix only counts at the start: in "x unity:a" there is none, so the default type
            // comes back with the string unchanged.
            Assert.Equal(expectedType, H.sourceTypeFromSource(source, defaultType));
            Assert.Equal(expectedRest, H.sourceWithoutSourceType(source));
            Assert.Equal(expectedRest, H.sourceWithoutSourceTypeAndSourceType(source, defaultType, out int t));
            Assert.Equal(expectedType, t);
        }

        [Fact]
        public void SourcePrefixDefaults()
        {
            // A null source keeps the given default type, and a null source string stays null.
            Assert.Equal(U, H.sourceTypeFromSource(null, U));
            Assert.Equal(G, H.sourceTypeFromSource("space", 9));   // default normalised
            Assert.Null(H.sourceWithoutSourceType(null));
            Assert.Equal("space", H.sourceWithoutSourceTypeAndSourceType("space", 9, out int t));
            Assert.Equal(9, t);                                    // not normalised here
            Assert.Null(H.sourceWithoutSourceTypeAndSourceType(null, 9, out t));
            Assert.Equal(9, t);
        }

        /// <summary>
        /// Only one leading '-' is removed, so "--a" keeps one; a '-' inside the text, as in "x-y",
        /// stays; null passes through.
        /// </summary>
        [Theory]
        [InlineData("-0.5*mouse*x", "mouse*x")]   // '*' wins over '-'; cut at the first '*'
        [InlineData("--a", "-a")]
        [InlineData("x-y", "x-y")]
        [InlineData(null, null)]
        public void SourceWithoutSensivity(string source, string expected)
        {
            Assert.Equal(expected, H.sourceWithoutSensivity(source));
        }
    }
}
