/*
 * Exercises CliParser<T> against a private Target class whose attributed properties are options
 * and whose attributed private methods are verbs. Each test either parses and inspects the
 * returned invoker (verb name, flags, values by flag or index, usage mode) or runs it through Run,
 * which executes on a fresh Target and reads back which method was called and with what arguments.
 * Parse errors come as CliParseException from Parse itself, before anything executes. Usage text
 * is captured by passing a StringWriter to Execute.
 */
using System;
using System.ComponentModel;
using System.IO;
using Welrotec.PatchPublisher.Daemon;
using Xunit;

namespace PatchPublisher.Tests.Daemon
{
    /// <summary>
    /// The daemon's command-line parser on a small target of its own.
    /// </summary>
    public class CliParserTests
    {
        /// <summary>
        /// Each verb records its method name in Called and its bound arguments in Args, so tests
        /// see how the parser bound the call with no other side effect.
        /// </summary>
        internal class Target
        {
            public string Called;
            public object[] Args;

            /// <summary>
            /// Named with a short and a long name: the tests accept both "/o" and "--output", and
            /// usage shows the pair as "/output or /o: &lt;String&gt;".
            /// </summary>
            [Named("o", "output"), Description("Where to write")]
            public string Output { get; set; }

            [Named("n")]
            public int Number { get; set; }

            /// <summary>
            /// A null short name leaves only "/verbose"; given with no value after it, it sets the
            /// bool to true.
            /// </summary>
            [Named(null, "verbose")]
            public bool Verbose { get; set; }

            /// <summary>
            /// The third attribute argument comes back as the invoker's CustomFlags (4). The parser
            /// reaches the method even though it is private.
            /// </summary>
            [Verb("s", "Scan", 4), Description("Scan things")]
            private void ScanIt([Positional, Description("What")] Kind kind, [Named("l", "limit")] int limit = 10)
            {
                Called = nameof(ScanIt);
                Args = new object[] { kind, limit };
            }

            /// <summary>
            /// With no names given, the verb is typed as "copy" and reported as "Copy": the method
            /// name, matched without regard to case.
            /// </summary>
            [Verb, Description("Copy a file")]
            private void Copy([Positional] string from, [Positional] string to = "default.txt")
            {
                Called = nameof(Copy);
                Args = new object[] { from, to };
            }

            /// <summary>
            /// Undocumented keeps both the verb and its description out of the usage listing.
            /// </summary>
            [Verb, Undocumented, Description("Hidden helper")]
            private void Secret()
            {
                Called = nameof(Secret);
            }

            /// <summary>
            /// The array parameter has no Positional marker, yet it takes every argument after the
            /// verb.
            /// </summary>
            [Verb, Description("Several names")]
            private void Many(string[] names)
            {
                Called = nameof(Many);
                Args = new object[] { names };
            }

            /// <summary>
            /// An argument that parses as a URI of this scheme is routed here in place of a verb.
            /// </summary>
            [UrlHandler("test-scheme")]
            private void Url(Uri uri)
            {
                Called = nameof(Url);
                Args = new object[] { uri };
            }
        }

        /// <summary>
        /// Flags lets "Red,Blue" parse to Red | Blue, which is 3; None is marked Undocumented.
        /// </summary>
        [Flags]
        internal enum Kind
        {
            [Undocumented] None = 0,
            Red = 1,
            Blue = 2,
        }

        /// <summary>
        /// One parser serves every test, and "help" and "?" are the verbs that turn parsing into
        /// usage output. Sharing it is harmless because each Run builds its own Target.
        /// </summary>
        private static readonly CliParser<Target> Parser = new CliParser<Target>("help", "?");

        private static Target Run(params string[] args)
        {
            var target = new Target();
            // TextWriter.Null discards any usage text, since only the Target's recorded call
            // matters here.
            Parser.Parse(args).Execute(target, TextWriter.Null);
            return target;
        }

        [Theory]
        [InlineData("Scan")]
        [InlineData("scan")]
        [InlineData("s")]
        [InlineData("S")]
        public void VerbIsFoundByShortOrLongNameIgnoringCase(string verb)
        {
            // Parse alone, without Execute, already resolves the verb to its long name and exposes
            // the attribute's flags.
            var invoker = Parser.Parse(new[] { verb, "Red" });
            Assert.Equal("Scan", invoker.Verb);
            Assert.False(invoker.IsUsage);
            Assert.Equal(4, invoker.CustomFlags);
            Assert.Equal("ScanIt", Run(verb, "Red").Called);
        }

        [Fact]
        public void PositionalArgumentsFillInOrderAndDefaultsStand()
        {
            // With one positional given, "to" keeps its default "default.txt"; with two, both are
            // filled from left to right.
            var target = Run("copy", "a.txt");
            Assert.Equal(new object[] { "a.txt", "default.txt" }, target.Args);

            target = Run("copy", "a.txt", "b.txt");
            Assert.Equal(new object[] { "a.txt", "b.txt" }, target.Args);
        }

        [Fact]
        public void NamedOptionsAreSetOnTheInstanceAndNamedParametersOnTheCall()
        {
            // Options may come before or after the verb and may mix "/" and "-" prefixes. Here /o
            // and /n set instance properties, -l binds ScanIt's limit, and "Red,Blue" becomes the
            // flags value 3.
            var target = Run("/o", "out.json", "scan", "Red,Blue", "-l", "3", "/n", "7", "/verbose");
            Assert.Equal("out.json", target.Output);
            Assert.Equal(7, target.Number);
            Assert.True(target.Verbose);
            Assert.Equal(new object[] { Kind.Red | Kind.Blue, 3 }, target.Args);
        }

        [Fact]
        public void InvokerReadsOptionsByFlagAndParametersByIndex()
        {
            // A value given as "--output" is found under its short flag "/o", and an option not
            // given reads as null. An index beyond the given positionals reads the parameter
            // default, here limit's 10.
            var invoker = Parser.Parse(new[] { "scan", "Blue", "--output", "x" });
            Assert.Equal("x", invoker["/o"]);
            Assert.Null(invoker["/n"]);
            Assert.Equal(Kind.Blue, invoker[0]);
            Assert.Equal(10, invoker[1]);
        }

        [Fact]
        public void ArrayParameterTakesEveryRemainingArgument()
        {
            var target = Run("many", "a", "b", "c");
            Assert.Equal(new[] { "a", "b", "c" }, (string[])target.Args[0]);
        }

        [Fact]
        public void UrlOfTheHandlersSchemeGoesToTheHandler()
        {
            // No verb is named: the scheme prefix alone selects Url, which receives the parsed
            // Uri.
            var target = Run("test-scheme:config?x=1");
            Assert.Equal("Url", target.Called);
            Assert.Equal("test-scheme", ((Uri)target.Args[0]).Scheme);
        }

        [Fact]
        public void UnknownVerbEndsInParseException()
        {
            var e = Assert.Throws<CliParseException>(() => Parser.Parse(new[] { "frobnicate" }));
            Assert.Equal("Unknown verb 'frobnicate'. Run 'help' for the list of verbs.", e.Message);
        }

        [Fact]
        public void MissingArgumentEndsInParseException()
        {
            // Only "from" is required, since "to" has a default, so the message names "from"
            // alone.
            var e = Assert.Throws<CliParseException>(() => Parser.Parse(new[] { "copy" }));
            Assert.Equal("Copy is missing required argument from", e.Message);
        }

        [Fact]
        public void TooManyPositionalArgumentsEndInParseException()
        {
            // Copy has two positional slots, so the third value has nowhere to go.
            var e = Assert.Throws<CliParseException>(() => Parser.Parse(new[] { "copy", "a", "b", "c" }));
            Assert.Contains("'c' could not be interpreted as a positional parameter", e.Message);
        }

        [Fact]
        public void UnknownOptionAndMissingValueEndInParseException()
        {
            // Three parse failures: an option that neither the instance nor Copy declares, an
            // option at the very end with no value after it, and a name that is not a member of
            // Kind.
            Assert.Equal("Unknown option '/zz' for Copy.",
                Assert.Throws<CliParseException>(() => Parser.Parse(new[] { "copy", "a", "/zz", "1" })).Message);
            Assert.Equal("Missing value for argument /o",
                Assert.Throws<CliParseException>(() => Parser.Parse(new[] { "copy", "a", "/o" })).Message);
            Assert.StartsWith("Unsupported value 'Green' for argument",
                Assert.Throws<CliParseException>(() => Parser.Parse(new[] { "scan", "Green" })).Message);
        }

        [Fact]
        public void RepeatedOptionEndsInParseException()
        {
            // The duplicate is caught even though both occurrences come before the verb.
            var e = Assert.Throws<CliParseException>(() => Parser.Parse(new[] { "/o", "a", "/o", "b", "copy", "x" }));
            Assert.StartsWith("Parameter '/o' already provided", e.Message);
        }

        [Fact]
        public void UsageListsDocumentedVerbsWithDescriptionsAndLeavesOutUndocumented()
        {
            // "help" yields a usage invoker, and Execute writes the verb list to the writer
            // instead of calling anything on the Target.
            var invoker = Parser.Parse(new[] { "help" });
            Assert.True(invoker.IsUsage);
            var text = new StringWriter();
            invoker.Execute(new Target(), text);

            var usage = text.ToString();
            Assert.Contains("Scan: Scan things", usage);
            Assert.Contains("Copy: Copy a file", usage);
            Assert.Contains("/output or /o: <String>", usage);
            Assert.Contains("Where to write", usage);
            Assert.DoesNotContain("Secret", usage);
            Assert.DoesNotContain("Hidden helper", usage);
        }

        [Fact]
        public void UsageOfOneVerbShowsItsArguments()
        {
            var text = new StringWriter();
            // "?" followed by a verb gives that verb's usage: the required positional in angle
            // brackets, the defaulted named parameter in square brackets, and the flags enum
            // listed by its members.
            Parser.Parse(new[] { "?", "scan" }).Execute(new Target(), text);
            Assert.Contains("Usage: ", text.ToString());
            Assert.Contains("Scan <kind> [limit]", text.ToString());
            Assert.Contains("One or more of Red, Blue", text.ToString());
        }

        [Fact]
        public void NoArgumentsGiveNoVerb()
        {
            // An empty argument list is not an error; the invoker simply has no verb.
            Assert.Null(Parser.Parse(new string[0]).Verb);
        }
    }
}
