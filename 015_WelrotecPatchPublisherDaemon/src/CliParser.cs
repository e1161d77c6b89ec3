/*
 * Turns command-line text into values for a command object's properties and for an action method's
 * parameters, using reflection over attributes such as Named, Verb, Positional and UrlHandler.
 * CliVerb and CliUri wrap an action method and build one CliParameter per argument, and
 * CliProperty wraps an option property. Beneath each one, a CliValue parses strings and stores the
 * results in a dictionary keyed by the reflection object. CliProvidedParameters and
 * CliProvidedProperties own those dictionaries and map switch spellings to options. CliInvoker
 * then assigns the properties, builds the argument array and calls the method, while CliUsage
 * stands in when help is to be printed. Parameters should be validated before the array is built,
 * because absent arguments that have no default come out as null.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;

namespace Welrotec.PatchPublisher.Daemon
{
    /// <summary>
    /// Parses and holds the values for one parameter or property. Values go into a dictionary
    /// supplied by the caller and keyed by ValueInfo, so one CliValue serves any number of parses.
    /// An array target collects each string into a List&lt;object&gt; and becomes a typed array
    /// only when it is read back.
    /// </summary>
    internal sealed class CliValue
    {
        /// <summary>
        /// The declared type, possibly Nullable&lt;T&gt;; single values are checked against it and
        /// it appears in error text.
        /// </summary>
        private readonly Type ValueType;
        private readonly Type EffectiveType;
        /// <summary>
        /// Nullable&lt;T&gt; is unwrapped first, so for int? this is int; for string[] it is
        /// string; for a plain type it equals EffectiveType.
        /// </summary>
        private readonly Type ElementType;
        private readonly bool IsArray;
        private readonly ICustomAttributeProvider ValueInfo;
        private readonly string ValueName;

        #region Construction

        /// <summary>
        /// Takes the parameter's declared default, if there is one, so that ValueFrom can return it
        /// when no argument was given; otherwise the default is null.
        /// </summary>
        public CliValue(ParameterInfo info) : this(info, info.ParameterType, info.Name, info.HasDefaultValue ? info.DefaultValue : null)
        {
        }

        /// <summary>
        /// Properties get no default, so ValueFrom yields null for an unset property.
        /// </summary>
        public CliValue(PropertyInfo info) : this(info, info.PropertyType, info.Name)
        {
        }

        private object DefaultValue { get; }

        private CliValue(ICustomAttributeProvider valueInfo, Type valueType, string valueName,
            object defaultValue = null)
        {
            this.ValueType = valueType;
            this.ValueInfo = valueInfo;
            this.ValueName = valueName;
            this.DefaultValue = defaultValue;

            // Unwraps Nullable<T> so that parsing targets T, while ValueType keeps the declared
            // type for the assignability check.
            valueType = Nullable.GetUnderlyingType(valueType) ?? valueType;

            this.EffectiveType = valueType;
            this.IsArray = valueType.IsArray;
            this.ElementType = valueType.IsArray ? valueType.GetElementType() : valueType;
        }

        #endregion // Construction

        /// <summary>
        /// Strict variant used for named option properties: a second value for a single-valued
        /// target throws, quoting the stored prior value, instead of returning false. Whenever it
        /// returns, the result is true.
        /// </summary>
        public bool TryProvide(string name, string val, IDictionary provided)
        {
            if (!this.TryProvideImpl(name, val, provided))
            {
                throw new CliParseException(string.Format("Parameter '{0}' already provided; " +
                                                          "new value '{1}', prior value '{2}'", name, val,
                    provided[this.ValueInfo]));
            }

            return true;
        }

        /// <summary>
        /// Lenient variant: returns false when a single value is already present, which lets
        /// positional filling move on to the next parameter. The member's own name is used in error
        /// messages.
        /// </summary>
        public bool TryProvide(string arg, IDictionary provided)
        {
            return this.TryProvideImpl(this.ValueName, arg, provided);
        }

        /// <summary>
        /// Core step shared by both variants. A non-array target accepts exactly one value. An
        /// array target accepts any number and appends each to its list, so it never returns false.
        /// </summary>
        private bool TryProvideImpl(string name, string val, IDictionary provided)
        {
            object finalValue;
            if (!this.IsArray)
            {
                if (provided.Contains(this.ValueInfo))
                {
                    return false;
                }

                finalValue = ParseValue(this.ElementType, name, val);
                // Rejects a parsed object whose runtime type the declared type cannot hold.
                if (!this.ValueType.IsAssignableFrom(finalValue.GetType()))
                {
                    throw new ArgumentException("Type " + finalValue.GetType().Name + " is not assignable to " +
                                                this.ValueType.Name + ".");
                }

                // The presence of this key is what later marks the target as provided, both for
                // duplicate checks and for VerifyProvided.
                provided.Add(this.ValueInfo, finalValue);

                return true;
            }

            // Fetches or creates the list for this array target. If the indexer returns null for a
            // missing key, the null check below creates the list; if it throws
            // KeyNotFoundException, the first catch creates it.
            List<object> array;
            try
            {
                array = (List<object>)provided[this.ValueInfo];
            }
            catch (KeyNotFoundException)
            {
                provided.Add(this.ValueInfo, array = new List<object>());
            }
            catch (InvalidCastException e)
            {
                // A stored value that is not a List<object> can't be appended to, so parsing stops
                // with a CliParseException.
                throw new CliParseException("Incompatible storage encountered for parameter " + name, e);
            }

            if (array == null)
            {
                provided.Add(this.ValueInfo, array = new List<object>());
            }

            finalValue = ParseValue(this.ElementType, name, val);
            // Array elements are checked against ElementType, not against the array type.
            if (!this.ElementType.IsAssignableFrom(finalValue.GetType()))
            {
                throw new ArgumentException("Type " + finalValue.GetType().Name + " is not assignable to " +
                                            this.ValueType.Name + ".");
            }

            array.Add(finalValue);
            return true;
        }

        /// <summary>
        /// Reads back the stored value. It returns DefaultValue when the value is absent, the
        /// single value as it is, or a new array of ElementType copied from the list. Example: the
        /// arguments "a" then "b" for a string[] give { "a", "b" }.
        /// </summary>
        public object ValueFrom(IDictionary values)
        {
            if (!values.Contains(this.ValueInfo))
            {
                return this.DefaultValue;
            }

            try
            {
                var found = values[this.ValueInfo];
                if (!this.IsArray)
                {
                    return found;
                }

                var array = (List<object>)found;
                var dest = Array.CreateInstance(this.ElementType, array.Count);
                for (var i = 0; i < array.Count; i++)
                {
                    dest.SetValue(array[i], i);
                }

                return dest;
            }
            catch (KeyNotFoundException)
            {
                return this.DefaultValue;
            }
        }

        /// <summary>
        /// Converts one argument string to the given type. Strings pass through unchanged, bool
        /// uses Convert.ToBoolean, enums go through ParseEnum and every other type goes through
        /// ParseObject. A null val means the switch appeared without a value.
        /// </summary>
        private static object ParseValue(Type type, string name, string val)
        {
            if (val == null)
            {
                throw new CliParseException("Missing value for argument " + name);
            }

            if (type == typeof(string))
            {
                return val;
            }

            object newValue;
            if (type == typeof(bool))
            {
                try
                {
                    // Accepts "true" or "false" in any case; text such as "yes" or "1" raises
                    // FormatException, which is rethrown as a CliParseException.
                    newValue = Convert.ToBoolean(val);
                }
                catch (FormatException ex)
                {
                    throw new CliParseException("Unsupported value '" + val + "' for agument " + name, ex);
                }
            }
            else if (type.IsEnum)
            {
                try
                {
                    newValue = ParseEnum(type, val);
                }
                catch (ArgumentException e)
                {
                    throw new CliParseException("Unsupported value '" + val + "' for argument " + name, e);
                }
            }
            else
            {
                return ParseObject(type, val);
            }

            return newValue;
        }

        /// <summary>
        /// Case-insensitive enum parsing with whitespace trimmed. For a [Flags] enum the text is
        /// split on commas and the members are OR-ed together as int, so "Read, Write" yields Read
        /// | Write. An unknown name makes Enum.Parse throw ArgumentException, which ParseValue
        /// turns into a CliParseException.
        /// </summary>
        private static object ParseEnum(Type type, string val)
        {
            var flags = type.IsDefined(typeof(FlagsAttribute));
            if (!flags)
            {
                return Enum.Parse(type, val.Trim(), true);
            }

            var parsed = 0;
            foreach (var part in val.Split(','))
            {
                // Each part is parsed on its own, so stray spaces around the commas are harmless.
                parsed |= (int)Enum.Parse(type, part.Trim(), true);
            }

            return Enum.ToObject(type, parsed);

        }

        /// <summary>
        /// Tries a public static Parse(string) first, such as int.Parse or Guid.Parse, then a
        /// public constructor taking one string, such as Uri's. An exception thrown inside either
        /// call arrives wrapped in TargetInvocationException rather than as a CliParseException.
        /// </summary>
        private static object ParseObject(Type type, string val)
        {
            // Look for a static Parse(string) : type method.
            var method = type.GetMethod("Parse", BindingFlags.Static | BindingFlags.Public, null,
                new[] { typeof(string) }, null);
            if (method != null)
            {
                return method.Invoke(null, new object[] { val });
            }

            // Look for a string constructor.
            var ctor = type.GetConstructor(new[] { typeof(string) });
            if (ctor != null)
            {
                return ctor.Invoke(new object[] { val });
            }

            // Otherwise, can't create it.
            throw new CliParseException(String.Format("Argument '{0}' couldn't be interpreted as type {1}",
                val, type));
        }
    }

    /// <summary>
    /// Shared base for properties, parameters and action methods. It decides whether an item
    /// appears in help, writes its description, type and default from attributes on Info, and
    /// builds the switch spellings used for lookup and usage text.
    /// </summary>
    internal abstract class CliOption
    {
        public bool IsDocumented;

        #region Construction

        // ReSharper disable once PublicConstructorInAbstractClass
        public CliOption(ICustomAttributeProvider info)
        {
            // An item is hidden from help when it carries [Undocumented] or
            // [Conditional("DEBUG")]; usage output then skips it or shows it dimmed.
            this.IsDocumented = !info.IsDefined(typeof(UndocumentedAttribute), false);
            if (this.IsDocumented)
            {
                foreach (var conditionalAttr in info.GetCustomAttributes(typeof(System.Diagnostics.ConditionalAttribute), false))
                {
                    var cond = (System.Diagnostics.ConditionalAttribute)conditionalAttr;
                    if (cond.ConditionString == "DEBUG")
                    {
                        this.IsDocumented = false;
                    }
                }
            }
        }

        #endregion // Construction

        /// <summary>
        /// Returns whether anything was written, so callers add a newline only when a description
        /// exists.
        /// </summary>
        public bool WriteDescription(ColorTextWriter output, string indent)
        {
            var attribute = this.GetCustomAttribute<DescriptionAttribute>();
            var description = attribute?.Description;

            if (string.IsNullOrEmpty(description))
            {
                return false;
            }

            output.Write(indent + description);
            return true;
        }

        public abstract string Name { get; }
        protected abstract ICustomAttributeProvider Info { get; }

        /// <summary>
        /// Builds the switch spellings for a named option: each flag gets a '/' form plus either
        /// '--' (long flag) or '-' (short flag). The long flag replaces the member name, and the
        /// name is used only when neither flag is set. Example: long flag "target" with short flag
        /// "t" gives /target, --target, /t and -t. With only short flag "t", the member name cannot
        /// be matched at all.
        /// </summary>
        protected static IEnumerable<string> PrefixedMatches(string name, string shortFlag, string longFlag)
        {
            if (!string.IsNullOrEmpty(longFlag))
            {
                yield return "/" + longFlag;
                yield return "--" + longFlag;
            }
            else if (string.IsNullOrEmpty(shortFlag))
            {
                yield return "/" + name;
                yield return "--" + name;
            }

            if (!string.IsNullOrEmpty(shortFlag))
            {
                yield return "/" + shortFlag;
                yield return "-" + shortFlag;
            }
        }

        /// <summary>
        /// Makes the same choice of spellings without prefixes, for verbs; the first result is the
        /// verb's display spelling in WriteUsage.
        /// </summary>
        protected static IEnumerable<string> UnprefixedMatches(string name, string shortFlag, string longFlag)
        {
            if (!string.IsNullOrEmpty(longFlag))
            {
                yield return longFlag;
            }
            else if (string.IsNullOrEmpty(shortFlag))
            {
                yield return name;
            }

            if (!string.IsNullOrEmpty(shortFlag))
            {
                yield return shortFlag;
            }
        }

        /// <summary>
        /// Writes &lt;TypeName&gt; for a plain type, with Nullable unwrapped so int? shows
        /// &lt;Int32&gt;. For an enum it lists the names not marked [Undocumented] and says whether
        /// several may be combined.
        /// </summary>
        protected void WriteTypeValue(ColorTextWriter output, Type type, string indent)
        {
            output.Write(indent);

            type = Nullable.GetUnderlyingType(type) ?? type;
            if (!type.IsEnum)
            {
                output.Write(ConsoleColor.White, "<" + type.Name + ">");
                return;
            }

            output.Write(type.IsDefined(typeof(FlagsAttribute)) ? "One or more of " : "One of ");
            output.WriteJoined(", ", ConsoleColor.White, Enum.GetNames(type)
                .Where(n => !type.GetField(n).IsDefined(typeof(UndocumentedAttribute))));
        }

        /// <summary>
        /// Reads [DefaultValue] from the member, not the C# parameter default, so a parameter
        /// default without that attribute shows no [=...].
        /// </summary>
        protected void WriteDefaultValue(ColorTextWriter output, string indent)
        {
            var attribute = this.GetCustomAttribute<DefaultValueAttribute>();
            var defaultValue = attribute?.Value;

            if (defaultValue != null)
            {
                // Example: indent " " with default 3 writes " [=3]".
                output.Write(string.Format("{0}[={1}]", indent, defaultValue));
            }
        }

        /// <summary>
        /// Returns the first matching attribute, inherited ones included, or null.
        /// </summary>
        private T GetCustomAttribute<T>()
            where T : Attribute
        {
            var attributes = this.Info.GetCustomAttributes(typeof(T), true);
            if (attributes.Length == 0)
            {
                return null;
            }

            return (T)attributes[0];
        }
    }

    /// <summary>
    /// An option property on the command object, reachable only by a named switch. [Named] is
    /// required; construction throws without it.
    /// </summary>
    internal sealed class CliProperty : CliOption
    {
        private readonly PropertyInfo PropertyInfo;
        private readonly NamedAttribute Naming;
        private readonly CliValue Value;
        public CliProperty(PropertyInfo propertyInfo) : base(propertyInfo)
        {
            this.PropertyInfo = propertyInfo;

            this.Naming = propertyInfo.GetCustomAttribute<NamedAttribute>();
            if (this.Naming == null)
            {
                throw new ArgumentOutOfRangeException("Property " + propertyInfo.DeclaringType.FullName +
                                                      "." + propertyInfo.Name + " missing NamedAttribute.");
            }

            this.Value = new CliValue(propertyInfo);
        }

        public Type PropertyType => this.PropertyInfo.PropertyType;
        public string ShortFlag => this.Naming.ShortFlag;
        public string LongFlag => this.Naming.LongFlag;
        public override string Name => this.PropertyInfo.Name;
        protected override ICustomAttributeProvider Info => this.PropertyInfo;

        /// <summary>
        /// name is the switch text as typed, such as "--verbose"; a second occurrence throws rather
        /// than returning false.
        /// </summary>
        public bool TryProvideNamed(string name, string arg, Dictionary<PropertyInfo, object> provided)
        {
            return this.Value.TryProvide(name, arg, provided);
        }

        /// <summary>
        /// Shows only the '/' spellings, for example "/verbose or /v: &lt;Boolean&gt;".
        /// </summary>
        public void WriteUsage(ColorTextWriter output, string indent)
        {
            output.Write(indent);
            output.WriteJoined(" or ", ConsoleColor.Cyan, this.Matches.Where(m => m.StartsWith("/")));
            this.WriteTypeValue(output, this.PropertyType, ": ");
        }

        /// <summary>
        /// Returns the raw stored value, so an array property yields its List&lt;object&gt; here
        /// rather than a typed array; an unset property yields null.
        /// </summary>
        public object ValueFrom(IDictionary<PropertyInfo, object> values)
        {
            object value;
            return !values.TryGetValue(this.PropertyInfo, out value) ? null : value;
        }

        public IEnumerable<string> Matches =>
            PrefixedMatches(this.PropertyInfo.Name, this.ShortFlag, this.LongFlag);
    }

    /// <summary>
    /// One argument of an action method. [Named] is optional; without it, the switches fall back to
    /// the parameter name.
    /// </summary>
    internal sealed class CliParameter : CliOption
    {
        private readonly ParameterInfo ParameterInfo;
        private readonly NamedAttribute Naming;
        private readonly int Index;
        private readonly CliValue Value;
        public Type ParameterType => this.ParameterInfo.ParameterType;
        public string ShortFlag => this.Naming?.ShortFlag;
        public string LongFlag => this.Naming?.LongFlag;

        /// <summary>
        /// The name used in display and in errors: the long flag if set, otherwise the C# parameter
        /// name.
        /// </summary>
        public override string Name
        {
            get
            {
                if (!string.IsNullOrEmpty(this.LongFlag))
                {
                    return this.LongFlag;
                }

                return this.ParameterInfo.Name;
            }
        }

        public bool HasDefaultValue => this.ParameterInfo.HasDefaultValue;
        public object DefaultValue => this.ParameterInfo.DefaultValue;

        protected override ICustomAttributeProvider Info => this.ParameterInfo;

        public CliParameter(int index, ParameterInfo parameterInfo) : base(parameterInfo)
        {
            this.Index = index;
            this.ParameterInfo = parameterInfo;
            this.Naming = parameterInfo.GetCustomAttribute<NamedAttribute>();
            // Within this file it only changes how usage is printed; positional filling tries
            // every parameter regardless of this flag.
            this.IsPositional = parameterInfo.IsDefined(typeof(PositionalAttribute));
            this.Value = new CliValue(parameterInfo);
        }

        public IEnumerable<string> Matches => PrefixedMatches(this.ParameterInfo.Name, this.ShortFlag, this.LongFlag);

        public bool IsPositional { get; private set; }

        /// <summary>
        /// Lenient: returns false when a single-valued parameter is already set, which
        /// TryProvidePositional relies on.
        /// </summary>
        public bool TryProvide(string arg, Dictionary<ParameterInfo, object> provided)
        {
            return this.Value.TryProvide(arg, provided);
        }

        public object ValueFrom(Dictionary<ParameterInfo, object> values)
        {
            return this.Value.ValueFrom(values);
        }

        /// <summary>
        /// A positional parameter shows just its name, while the others show their '/' spellings.
        /// Any [DefaultValue] and the type follow, for example "/count or /c [=3]: &lt;Int32&gt;".
        /// </summary>
        public void WriteUsage(ColorTextWriter output, string indent)
        {
            output.Write(indent);
            if (this.IsPositional)
            {
                output.Write(ConsoleColor.Cyan, this.Name);
            }
            else
            {
                output.WriteJoined(" or ", ConsoleColor.Cyan, this.Matches.Where(m => m.StartsWith("/")));
            }

            this.WriteDefaultValue(output, " ");
            this.WriteTypeValue(output, this.ParameterType, ": ");
        }

        /// <summary>
        /// A parameter is required unless the method declares a default for it.
        /// </summary>
        public void VerifyProvided(string actionName, IDictionary<ParameterInfo, object> provided)
        {
            if (!provided.ContainsKey(this.ParameterInfo) && !this.HasDefaultValue)
            {
                throw new CliParseException(actionName + " is missing required argument " + this.Name);
            }
        }
    }

    /// <summary>
    /// Base for invokable methods, which are verbs and URL handlers. It builds one CliParameter per
    /// method parameter in declaration order and carries the attribute's custom flags.
    /// </summary>
    internal abstract class CliAction : CliOption
    {
        public readonly IReadOnlyList<CliParameter> Parameters;
        public readonly int CustomOptions;
        protected readonly MethodInfo MethodInfo;
        public override string Name => this.MethodInfo.Name;

        protected CliAction(MethodInfo methodInfo, int options) : base(methodInfo)
        {
            this.MethodInfo = methodInfo;
            this.CustomOptions = options;
            var parameters = methodInfo.GetParameters();
            this.Parameters = new List<CliParameter>(parameters.Select((p, i) => new CliParameter(i, p)));

            // Rejects signatures where an array parameter precedes a [Positional] one, because the
            // array would take every later positional argument. This is the index of the first
            // array parameter, or Length if there is none; there is nothing to check when the
            // array is absent or last.
            var firstArrayParam = parameters.TakeWhile(p => !p.ParameterType.IsArray).Count();
            if (firstArrayParam >= parameters.Length - 1)
            {
                return;
            }

            // Index of the first [Positional] parameter after that array. Example: (string[]
            // files, [Positional] string dest) gives 0 and then 1, so it throws; (string[] files,
            // bool force) gives 2, which equals Length, so it passes. Only the first array
            // parameter is checked.
            var firstNonPositional = firstArrayParam + 1 +
                                     parameters.Skip(firstArrayParam + 1)
                                         .TakeWhile(p => !p.IsDefined(typeof(PositionalAttribute))).Count();

            if (firstNonPositional >= parameters.Length)
            {
                return;
            }

            throw new ArgumentException("Positional parameter '" + this.Parameters[firstNonPositional].Name +
                                        "' for " + methodInfo.Name +
                                        " cannot be provided; preceding array parameter '" +
                                        this.Parameters[firstArrayParam].Name +
                                        "' will consume all positional arguments.");
        }

        /// <summary>
        /// Calls the method by reflection; the arguments must be in declaration order, as
        /// CliProvidedParameters.ToArray produces them. An exception from the method arrives
        /// wrapped in TargetInvocationException.
        /// </summary>
        public object Invoke<T>(T instance, object[] parameters)
        {
            return this.MethodInfo.Invoke(instance, parameters);
        }

        protected override ICustomAttributeProvider Info => this.MethodInfo;
    }

    /// <summary>
    /// An action reached through a URL handler. Its scheme and custom flags come from
    /// UrlHandlerAttribute, and the flags default to 0 when the attribute is absent.
    /// </summary>
    internal sealed class CliUri : CliAction
    {
        public readonly UrlHandlerAttribute Uri;
        public readonly string Scheme;
        public CliUri(MethodInfo methodInfo) : base(methodInfo,
            methodInfo.GetCustomAttribute<UrlHandlerAttribute>()?.CustomFlags ?? 0)
        {
            this.Uri = methodInfo.GetCustomAttribute<UrlHandlerAttribute>();
            this.Scheme = this.Uri.Scheme;
        }
    }

    /// <summary>
    /// An action selected by a bare verb word. It is spelled by VerbAttribute's flags, or by the
    /// method name when no flags are set.
    /// </summary>
    internal sealed class CliVerb : CliAction
    {
        private readonly VerbAttribute Verb;
        public override string Name
        {
            get
            {
                if (!string.IsNullOrEmpty(this.LongFlag))
                {
                    return this.LongFlag;
                }

                return this.MethodInfo.Name;
            }
        }

        public string ShortFlag => this.Verb.ShortFlag;
        public string LongFlag => this.Verb.LongFlag;
        public IEnumerable<string> Matches => UnprefixedMatches(this.MethodInfo.Name, this.ShortFlag, this.LongFlag);

        public CliVerb(MethodInfo methodInfo) : base(methodInfo,
            methodInfo.GetCustomAttribute<VerbAttribute>()?.CustomFlags ?? 0)
        {
            Verb = this.MethodInfo.GetCustomAttribute<VerbAttribute>();
        }

        private string ExeName
        {
            get
            {
                // Falls back to a fixed file name when there is no entry assembly.
                var exePath = Assembly.GetEntryAssembly()?.Location ?? "svmpd.exe";
                return Path.GetFileName(exePath);
            }
        }

        /// <summary>
        /// Writes one line of the verb list: the display spelling, dimmed when undocumented, then
        /// the default and the description.
        /// </summary>
        public void WriteUsage(ColorTextWriter output, string indent)
        {
            output.Write(indent);
            output.Write(this.IsDocumented ? ConsoleColor.Cyan : ConsoleColor.DarkCyan, this.Matches.First());
            this.WriteDefaultValue(output, " ");
            this.WriteDescription(output, ": ");
        }

        /// <summary>
        /// Full help for this verb. The synopsis shows a parameter with a declared default as
        /// [name] and a required one as &lt;name&gt;, adding " ..." for arrays. For example,
        /// Publish(string target, string[] files, bool dryRun = false) prints "Usage: &lt;exe&gt;
        /// Publish &lt;target&gt; &lt;files ...&gt; [dryRun]". After that, each documented
        /// parameter gets its usage line and, when present, an indented description.
        /// </summary>
        public void WriteFullUsage(ColorTextWriter output)
        {
            output.Write(ConsoleColor.White, "\nUsage: " + this.ExeName + " " + this.Name);
            foreach (var param in this.Parameters)
            {
                var brackets = param.HasDefaultValue ? "[]" : "<>";
                var ellipsis = param.ParameterType.IsArray ? " ..." : "";
                output.Write(ConsoleColor.White, string.Format(" {0}{1}{2}{3}", brackets[0], param.Name, ellipsis, brackets[1]));
            }

            output.WriteLine();
            foreach (var param in this.Parameters)
            {
                if (!param.IsDocumented)
                {
                    continue;
                }

                param.WriteUsage(output, "  ");
                output.WriteLine();

                if (param.WriteDescription(output, "    "))
                {
                    output.WriteLine();
                }
            }
        }
    }

    /// <summary>
    /// The result of a successful parse. It holds the chosen action with the collected properties
    /// and parameters, and runs them against a command instance.
    /// </summary>
    internal sealed class CliInvoker<T> : ICliInvoker<T>
        where T : class
    {
        private CliParser<T> Parser;
        private CliAction Action;
        private CliProvidedProperties Properties;
        private CliProvidedParameters Parameters;

        public CliInvoker(CliParser<T> parser, CliAction action,
            CliProvidedProperties properties, CliProvidedParameters parameters)
        {
            this.Parser = parser;
            this.Action = action;
            this.Properties = properties;
            this.Parameters = parameters;
        }

        public string Verb => this.Action?.Name;
        public bool IsUsage => false;

        public object this[int index] => this.Parameters.GetValue(index);
        public int CustomFlags => this.Action.CustomOptions;

        /// <summary>
        /// Looks up a value by switch spelling, case-insensitively, checking properties before
        /// parameters. The keys are the prefixed forms, so "--target" or "/t" resolve but a bare
        /// "target" does not.
        /// </summary>
        public object this[string property]
        {
            get
            {
                object value;
                if (this.Properties.TryGetNamed(property, out value))
                {
                    return value;
                }

                if (this.Parameters.TryGetNamed(property, out value))
                {
                    return value;
                }

                throw new KeyNotFoundException("No property or parameter of the name " + property + " was found");
            }
        }

        /// <summary>
        /// Assigns the provided properties before building the argument array and invoking. An
        /// action that returns a Task is waited on synchronously, so its failure surfaces as an
        /// AggregateException.
        /// </summary>
        public void Execute(T instance, TextWriter output)
        {
            this.Properties.SetProperties(instance);
            var parameters = this.Parameters.ToArray();

            var result = this.Action.Invoke(instance, parameters);
            if (result is Task task)
            {
                task.Wait();
            }
        }
    }

    /// <summary>
    /// Invoker used when help is requested: Execute prints usage for the stored verb, the indexers
    /// yield null and the flags are 0.
    /// </summary>
    internal sealed class CliUsage<T> : ICliInvoker<T>
        where T : class
    {
        private CliParser<T> Parser;

        public CliUsage(CliParser<T> parser, string verb)
        {
            this.Parser = parser;
            this.Verb = verb;
        }

        public string Verb { get; }
        public bool IsUsage => true;
        public object this[int index] => null;

        public object this[string property]
        {
            get { return null; }
        }

        public int CustomFlags => 0;

        public void Execute(T instance, TextWriter output)
        {
            this.Parser.ShowUsage(output, this.Verb);
        }
    }

    /// <summary>
    /// Collects argument values for one action during a parse. Every switch spelling of every
    /// parameter maps to that parameter, case-insensitively; if two parameters share a spelling,
    /// Dictionary.Add throws during construction.
    /// </summary>
    internal sealed class CliProvidedParameters
    {
        private readonly CliAction Action;
        private readonly IReadOnlyList<CliParameter> Parameters;
        private readonly Dictionary<ParameterInfo, object> Values;
        private readonly IReadOnlyDictionary<string, CliParameter> ParameterLookup;

        public CliProvidedParameters(CliAction action)
        {
            this.Action = action;
            this.Parameters = action.Parameters;
            this.Values = new Dictionary<ParameterInfo, object>(this.Parameters.Count);

            var lookup = new Dictionary<string, CliParameter>(StringComparer.OrdinalIgnoreCase);
            foreach (var param in action.Parameters)
            {
                foreach (var name in param.Matches)
                {
                    lookup.Add(name, param);
                }
            }

            this.ParameterLookup = lookup;
        }

        /// <summary>
        /// Returns false for an unknown spelling so the caller can try elsewhere. A second value
        /// for a single-valued parameter throws and reports both values, while an array parameter
        /// keeps appending.
        /// </summary>
        public bool TryProvideNamed(string name, string val)
        {
            CliParameter param;
            if (!this.ParameterLookup.TryGetValue(name, out param))
            {
                return false;
            }

            if (!param.TryProvide(val, this.Values))
            {
                throw new CliParseException(string.Format("Parameter '{0}' already provided; " +
                                                          "new value '{1}', prior value '{2}'", name, val,
                    param.ValueFrom(this.Values)));
            }

            return true;
        }

        /// <summary>
        /// Gives the argument to the first parameter that still accepts it, in declaration order,
        /// whether or not that parameter is marked [Positional]. Example: for Run(string a, string
        /// b) with "--b x" already given, "y" goes to a. An array parameter accepts every remaining
        /// argument.
        /// </summary>
        public bool TryProvidePositional(string arg)
        {
            foreach (var param in this.Parameters)
            {
                if (param.TryProvide(arg, this.Values))
                {
                    return true;
                }
            }

            throw new CliParseException("Argument '" + arg +
                                        "' could not be interpreted as a positional parameter; " +
                                        "all parameters were already provided.");
        }

        /// <summary>
        /// Throws for the first required parameter that has no value.
        /// </summary>
        public void Validate()
        {
            foreach (var param in this.Parameters)
            {
                param.VerifyProvided(this.Action.Name, this.Values);
            }
        }

        public object GetValue(int index)
        {
            var param = this.Parameters[index];
            return param.ValueFrom(this.Values);
        }

        /// <summary>
        /// For an unknown spelling, value is null and the result is false; a known but unset
        /// parameter returns true with its default.
        /// </summary>
        public bool TryGetNamed(string property, out object value)
        {
            CliParameter param;
            value = this.ParameterLookup.TryGetValue(property, out param) ? param.ValueFrom(this.Values) : null;
            return param != null;
        }

        /// <summary>
        /// Returns the arguments in declaration order for CliAction.Invoke. An unset argument
        /// becomes its declared default, or null when there is none, which is why Validate should
        /// run first.
        /// </summary>
        public object[] ToArray()
        {
            return this.Parameters.Select(p => p.ValueFrom(this.Values)).ToArray();
        }
    }

    /// <summary>
    /// Collects values for option properties, using the same case-insensitive spelling lookup as
    /// parameters, and later copies them onto the command object.
    /// </summary>
    internal sealed class CliProvidedProperties
    {
        private IReadOnlyList<CliProperty> Properties;
        private Dictionary<PropertyInfo, object> Values;
        private IReadOnlyDictionary<string, CliProperty> PropertyLookup;

        public CliProvidedProperties(IReadOnlyList<CliProperty> allProperties)
        {
            this.Properties = allProperties;
            this.Values = new Dictionary<PropertyInfo, object>(this.Properties.Count);

            var lookup = new Dictionary<string, CliProperty>(StringComparer.OrdinalIgnoreCase);
            foreach (var prop in allProperties)
            {
                foreach (var name in prop.Matches)
                {
                    lookup.Add(name, prop);
                }
            }

            this.PropertyLookup = lookup;
        }

        /// <summary>
        /// Returns false for an unknown spelling; a duplicate single value throws inside
        /// CliValue.TryProvide.
        /// </summary>
        public bool TryProvideNamed(string name, string val)
        {
            CliProperty prop;
            return this.PropertyLookup.TryGetValue(name, out prop) && prop.TryProvideNamed(name, val, this.Values);
        }

        public bool TryGetNamed(string property, out object value)
        {
            CliProperty prop;
            value = this.PropertyLookup.TryGetValue(property, out prop) ? prop.ValueFrom(this.Values) : null;
            return prop != null;
        }

        /// <summary>
        /// Sets only the properties that were provided, leaving the others at their current values.
        /// Array properties are stored as List&lt;object&gt; and are copied into an array of the
        /// element type before assignment.
        /// </summary>
        public void SetProperties<T>(T instance)
            where T : class
        {
            foreach (var kvp in this.Values)
            {
                var list = kvp.Value as List<object>;
                if (list != null && kvp.Key.PropertyType.IsArray)
                {
                    var dest = Array.CreateInstance(kvp.Key.PropertyType.GetElementType(), list.Count);
                    Array.Copy(list.ToArray(), dest, list.Count);
                    kvp.Key.SetValue(instance, dest);
                    continue;
                }

                kvp.Key.SetValue(instance, kvp.Value);
            }
        }
    }
}
