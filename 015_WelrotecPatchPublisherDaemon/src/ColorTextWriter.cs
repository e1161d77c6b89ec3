/*
 * Wraps a TextWriter for help output and colors text only when the wrapped writer is one of the
 * process console streams. Each colored write saves the console colors, sets the requested ones,
 * writes, and then restores the saved colors. For any other writer the color arguments are ignored
 * and the plain text is written.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace Welrotec.PatchPublisher.Daemon
{
    internal sealed class ColorTextWriter
    {
        private readonly TextWriter Writer;
        private readonly bool Colorize;

        public ColorTextWriter(TextWriter writer)
        {
            this.Writer = writer;
            // This is a reference comparison, so a writer that merely forwards to the console does
            // not count and its output stays uncolored.
            this.Colorize = writer == Console.Out || writer == Console.Error;
        }

        public void Write<T>(T item)
        {
            this.Writer.Write(item);
        }

        public void WriteLine()
        {
            this.Writer.WriteLine();
        }

        public void WriteLine<T>(T item)
        {
            this.Writer.WriteLine(item);
        }

        public void Write<T>(ConsoleColor color, T item)
        {
            if (this.Colorize)
            {
                var fore = Console.ForegroundColor;
                Console.ForegroundColor = color;
                this.Writer.Write(item);
                Console.ForegroundColor = fore;
            }
            else
            {
                this.Writer.Write(item);
            }
        }

        /// <summary>
        /// The background is restored as well, so later text keeps the console's prior colors.
        /// </summary>
        public void Write<T>(ConsoleColor fore, ConsoleColor back, T item)
        {
            if (this.Colorize)
            {
                var oldFore = Console.ForegroundColor;
                var oldBack = Console.BackgroundColor;
                Console.ForegroundColor = fore;
                Console.BackgroundColor = back;
                this.Writer.Write(item);
                Console.ForegroundColor = oldFore;
                Console.BackgroundColor = oldBack;
            }
            else
            {
                this.Writer.Write(item);
            }
        }

        public void WriteLine<T>(ConsoleColor color, T item)
        {
            if (this.Colorize)
            {
                var fore = Console.ForegroundColor;
                Console.ForegroundColor = color;
                this.Writer.WriteLine(item);
                Console.ForegroundColor = fore;
            }
            else
            {
                this.Writer.WriteLine(item);
            }
        }

        public void WriteLine<T>(ConsoleColor fore, ConsoleColor back, T item)
        {
            if (this.Colorize)
            {
                // The newline is written after the colors are restored, so it carries the prior
                // colors.
                this.Write(fore, back, item);
                this.Writer.WriteLine();
            }
            else
            {
                this.Writer.WriteLine(item);
            }
        }

        /// <summary>
        /// Only the items are colored; separators use the current console color. Example: "/a" and
        /// "--a" with " or " print "/a or --a". Without color, the output is a single string.Join.
        /// </summary>
        public void WriteJoined(string separator, ConsoleColor color, IEnumerable<string> items)
        {
            if (this.Colorize)
            {
                var comma = false;
                foreach (var item in items)
                {
                    if (comma)
                    {
                        this.Writer.Write(separator);
                    }
                    else
                    {
                        comma = true;
                    }
                    this.Write(color, item);
                }
            }
            else
            {
                this.Writer.Write(string.Join(separator, items));
            }
        }
    }
}
