// Stand-in for the ConsoleFx command-line library (not served by any registry):
// the base class of a command-line program and the console helpers it writes with.
using System;

namespace ConsoleFx
{
    public abstract class ConsoleProgram
    {
        private bool _showHelp;

        public bool ShowHelp
        {
            get { return _showHelp; }
            set { _showHelp = value; }
        }

        public abstract void DefaultErrorHandler(Exception exception);

        public abstract void DisplayUsage();

        public abstract int ExecuteNormal(string[] args);
    }

    public static class ConsoleEx
    {
        public static void WriteLine()
        {
            Console.WriteLine();
        }

        public static void WriteLine(string format, params object[] args)
        {
            if (args == null || args.Length == 0)
                Console.WriteLine(format);
            else
                Console.WriteLine(format, args);
        }

        public static void WriteLine(ConsoleColor foreColor, ConsoleColor? backColor, string text)
        {
            Console.ForegroundColor = foreColor;
            if (backColor.HasValue)
                Console.BackgroundColor = backColor.Value;
            Console.WriteLine(text);
            Console.ResetColor();
        }
    }
}
