/*
 * Contract for one command-line verb. It reads arguments by flag name or by position and then runs
 * against an instance of T, writing to output.
 */
using System.IO;

namespace Welrotec.PatchPublisher.Daemon
{
    public interface ICliInvoker<T> where T : class
    {
        string Verb { get; }

        bool IsUsage { get; }

        object this[string flag] { get; }

        object this[int index] { get; }

        void Execute(T instance, TextWriter output);

        int CustomFlags { get; }
    }
}
