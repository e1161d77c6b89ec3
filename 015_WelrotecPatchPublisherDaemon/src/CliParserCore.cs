/*
 * Turns a command line into something that can be run against an instance of T, using reflection
 * over T's attributes. The constructor collects T's verb methods, URL-handler methods and option
 * properties once and indexes every verb name. Parse works through the arguments from left to
 * right. Options before the verb go to T's properties, and the first non-flag word picks a help
 * request, a URL handler or a verb. Later flags fill the action's parameters first and T's
 * properties second. ShowUsage prints either the general verb list or the full usage of one verb,
 * followed by the documented options.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace Welrotec.PatchPublisher.Daemon
{
    /// <summary>
    /// Reads a command line against the verbs ([Verb] methods), URL handlers ([UrlHandler]
    /// methods) and options ([Named] properties) of T.
    /// </summary>
    internal sealed class CliParser<T>
        where T : class
    {
        /// <summary>
        /// Only instance members are scanned, public and non-public alike. Static methods and
        /// properties of T are never verbs or options.
        /// </summary>
        private const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        private readonly HashSet<string> HelpVerbs;
        private readonly List<CliVerb> Verbs;
        private readonly List<CliUri> UrlHandlers;
        private readonly List<CliProperty> Properties;
        /// <summary>
        /// Maps every name and alias of every verb, in any letter case, to its verb, so that Parse
        /// and ShowUsage need only one lookup.
        /// </summary>
        private readonly Dictionary<string, CliVerb> VerbLookup = new Dictionary<string, CliVerb>(StringComparer.OrdinalIgnoreCase);

        /// <param name="helpVerbs">Words that ask for usage, e.g. "help" and "?".</param>
        public CliParser(params string[] helpVerbs)
        {
            // A null list leaves the help set empty, and then no word is treated as a request for
            // help.
            HelpVerbs = new HashSet<string>(helpVerbs ?? new string[0], StringComparer.OrdinalIgnoreCase);
            var methods = typeof(T).GetMethods(Members);
            Verbs = methods.Where(m => m.IsDefined(typeof(VerbAttribute), true)).Select(m => new CliVerb(m)).ToList();
            UrlHandlers = methods.Where(m => m.IsDefined(typeof(UrlHandlerAttribute), true)).Select(m => new CliUri(m)).ToList();
            Properties = typeof(T).GetProperties(Members).Where(p => p.IsDefined(typeof(NamedAttribute), true))
                .Select(p => new CliProperty(p)).ToList();
            foreach (var verb in Verbs)
            {
                // Add throws on a duplicate key, and the lookup ignores case, so "Run" and "run"
                // on two verbs also clash.
                foreach (var name in verb.Matches)
                {
                    // Two verbs answering to one name is a mistake in T, found when the parser is built.
                    VerbLookup.Add(name, verb);
                }
            }
        }

        public ICliInvoker<T> Parse(string[] args)
        {
            // A null argument array is treated as empty, which ends in the general usage below.
            args = args ?? new string[0];
            var properties = new CliProvidedProperties(Properties);

            // Options of T may come before the verb.
            var i = 0;
            while (i < args.Length && IsFlag(args[i]))
            {
                // Before the verb there is no action or parameter set yet, so these flags can only
                // match T's properties.
                i = ProvideFlag(args, i, null, properties, null);
            }

            if (i >= args.Length)
            {
                // An empty command line, or one made only of options, asks for the general usage.
                return new CliUsage<T>(this, null);
            }

            var word = args[i++];
            // For example, "help publish" shows the usage of publish, while "help" alone passes
            // "help", which ShowUsage treats as a request for the general list.
            if (HelpVerbs.Contains(word))
            {
                // The help word itself stands for the verb when none follows, so Verb is never null here.
                return new CliUsage<T>(this, i < args.Length ? args[i] : word);
            }

            CliAction action;
            CliVerb verb;
            // URL handlers are tried before verbs, so an absolute URI whose scheme has a handler
            // is never looked up as a verb name.
            var handler = UrlHandlerFor(word);
            if (handler != null)
            {
                action = handler;
                i--; // the URL itself is the handler's first argument
            }
            else if (VerbLookup.TryGetValue(word, out verb))
            {
                action = verb;
            }
            else
            {
                throw new CliParseException("Unknown verb '" + word + "'. Run 'help' for the list of verbs.");
            }

            var parameters = new CliProvidedParameters(action);
            while (i < args.Length)
            {
                if (IsFlag(args[i]))
                {
                    // After the verb, flags may carry the action's own parameters as well as T's
                    // options.
                    i = ProvideFlag(args, i, action, properties, parameters);
                }
                else
                {
                    parameters.TryProvidePositional(args[i++]);
                }
            }

            // Validate runs only after every argument has been consumed, so it sees the full set
            // of named and positional values.
            parameters.Validate();
            return new CliInvoker<T>(this, action, properties, parameters);
        }

        public void ShowUsage(TextWriter output, string verb)
        {
            var writer = new ColorTextWriter(output);
            // A verb that is named and is not itself a help word gets its detailed usage.
            // Everything else falls through to the general list.
            if (!string.IsNullOrEmpty(verb) && !HelpVerbs.Contains(verb))
            {
                CliVerb found;
                if (!VerbLookup.TryGetValue(verb, out found))
                {
                    throw new CliParseException("Unknown verb '" + verb + "'. Run 'help' for the list of verbs.");
                }

                // A blank line is written only when the verb actually had a description to print.
                if (found.WriteDescription(writer, ""))
                {
                    writer.WriteLine();
                }

                found.WriteFullUsage(writer);
                WriteOptions(writer);
                return;
            }

            // When there is no entry assembly, or it has no location, the fixed name is used so
            // the usage line still reads correctly.
            var exeName = Path.GetFileName(Assembly.GetEntryAssembly()?.Location ?? "svmpd.exe");
            writer.WriteLine(ConsoleColor.White, "Usage: " + exeName + " <verb> [arguments] [options]");
            writer.WriteLine(ConsoleColor.White, "       " + exeName + " " + HelpVerbs.FirstOrDefault() + " <verb>");
            writer.WriteLine();
            writer.WriteLine("Verbs:");
            // Verbs that are not marked as documented stay usable but are left out of the list.
            // The rest are sorted by name, ignoring case.
            foreach (var v in Verbs.Where(v => v.IsDocumented).OrderBy(v => v.Name, StringComparer.OrdinalIgnoreCase))
            {
                v.WriteUsage(writer, "  ");
                writer.WriteLine();
            }

            WriteOptions(writer);
        }

        private void WriteOptions(ColorTextWriter writer)
        {
            var documented = Properties.Where(p => p.IsDocumented).ToList();
            // With no documented options, not even the "Options:" heading is written.
            if (documented.Count == 0)
            {
                return;
            }

            writer.WriteLine();
            writer.WriteLine("Options:");
            foreach (var prop in documented)
            {
                prop.WriteUsage(writer, "  ");
                writer.WriteLine();
                if (prop.WriteDescription(writer, "    "))
                {
                    writer.WriteLine();
                }
            }
        }

        private CliUri UrlHandlerFor(string word)
        {
            Uri uri;
            // Only absolute URIs can name a handler. A plain verb word such as "run" fails to
            // parse as one and yields null.
            if (!Uri.TryCreate(word, UriKind.Absolute, out uri))
            {
                return null;
            }

            return UrlHandlers.FirstOrDefault(h => string.Equals(h.Scheme, uri.Scheme, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// "/name", "-n" or "--name"; a negative number or a path ("/tmp/a.pfx", "-\\x") is a value.
        /// </summary>
        private static bool IsFlag(string arg)
        {
            // For example, "-v" and "--force" are flags, while "-5" (digit), "/tmp/a.pfx" (second
            // slash), "-\\x" (backslash) and "a.txt" (dot) are values. A lone "-" or "/" is too
            // short to be a flag.
            return arg.Length > 1 && (arg[0] == '/' || arg[0] == '-') && !char.IsDigit(arg[1])
                   && arg.IndexOf('/', 1) < 0 && arg.IndexOf('\\') < 0 && arg.IndexOf('.') < 0;
        }

        /// <summary>
        /// Gives the flag at args[i] its value and returns the index after what was used. A bool
        /// flag with no value after it means true.
        /// </summary>
        private int ProvideFlag(string[] args, int i, CliAction action, CliProvidedProperties properties,
            CliProvidedParameters parameters)
        {
            var name = args[i];
            // The flag's type decides how much of the command line it consumes, so the type is
            // resolved before any value is read.
            var type = FlagType(action, name);
            if (type == null)
            {
                throw new CliParseException("Unknown option '" + name + "'" + (action != null ? " for " + action.Name : "") + ".");
            }

            string value = null;
            var next = i + 1;
            bool ignored;
            var isBool = (Nullable.GetUnderlyingType(type) ?? type) == typeof(bool);
            // A non-bool flag always takes the next argument, even one that looks like a flag. A
            // bool flag takes it only if it parses as true or false. So "--force false" consumes
            // "false", while "--force --x" sets true and leaves "--x" for the next round.
            if (next < args.Length && (!isBool || bool.TryParse(args[next], out ignored)))
            {
                value = args[next++];
            }
            else if (isBool)
            {
                value = bool.TrueString;
            }

            // Parameters of the action take the value first. Only a name they do not claim goes on
            // to T's properties.
            if (parameters != null && parameters.TryProvideNamed(name, value))
            {
                return next;
            }

            properties.TryProvideNamed(name, value);
            return next;
        }

        private Type FlagType(CliAction action, string name)
        {
            if (action != null)
            {
                // An action parameter with the same name as an option of T wins, and then its type
                // decides how the value is read.
                var param = action.Parameters.FirstOrDefault(p => p.Matches.Contains(name, StringComparer.OrdinalIgnoreCase));
                if (param != null)
                {
                    return param.ParameterType;
                }
            }

            return Properties.FirstOrDefault(p => p.Matches.Contains(name, StringComparer.OrdinalIgnoreCase))?.PropertyType;
        }
    }
}
