using System;

namespace Welrotec.PatchPublisher.Daemon
{
    /// <summary>
    /// Marks a method of the command-line target as a verb. Without names the method name is the
    /// verb; customFlags is handed to the caller through ICliInvoker.CustomFlags.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class VerbAttribute : Attribute
    {
        public VerbAttribute()
        {
        }

        public VerbAttribute(string shortFlag, string longFlag = null, int customFlags = 0)
        {
            ShortFlag = shortFlag;
            LongFlag = longFlag;
            CustomFlags = customFlags;
        }

        public string ShortFlag { get; }
        public string LongFlag { get; }
        public int CustomFlags { get; }
    }

    /// <summary>
    /// A property or parameter given as "/name value" (also "-short" and "--long").
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Parameter)]
    public sealed class NamedAttribute : Attribute
    {
        public NamedAttribute(string shortFlag, string longFlag = null)
        {
            ShortFlag = shortFlag;
            LongFlag = longFlag;
        }

        public string ShortFlag { get; }
        public string LongFlag { get; }
    }

    /// <summary>
    /// A parameter shown in usage by its place rather than by a flag.
    /// </summary>
    [AttributeUsage(AttributeTargets.Parameter)]
    public sealed class PositionalAttribute : Attribute
    {
    }

    /// <summary>
    /// Parsed as usual but left out of the usage text.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Property | AttributeTargets.Parameter | AttributeTargets.Field)]
    public sealed class UndocumentedAttribute : Attribute
    {
    }

    /// <summary>
    /// Marks the method that receives a command line made of one URL of the given scheme.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class UrlHandlerAttribute : Attribute
    {
        public UrlHandlerAttribute(string scheme, int customFlags = 0)
        {
            Scheme = scheme;
            CustomFlags = customFlags;
        }

        public string Scheme { get; }
        public int CustomFlags { get; }
    }

    /// <summary>
    /// A command line that does not fit the target: unknown verb or option, missing or bad value.
    /// </summary>
    [Serializable]
    public class CliParseException : Exception
    {
        public CliParseException(string message) : base(message)
        {
        }

        public CliParseException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
