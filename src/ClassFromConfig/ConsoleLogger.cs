/*
 * Writes log messages to the console, sending Error entries to standard error and the other listed
 * entry kinds to standard output.
 */
using System;
using System.Diagnostics;

namespace TelvoNia.ClassFromConfig
{
    public class ConsoleLogger : ILogger
    {
        #region ILogger Members

        public void Log(string msg)
        {
            Console.WriteLine(msg);
        }

        public void Log(string msg, EventLogEntryType type)
        {
            // The switch has no default branch, so a type value outside the five listed cases
            // matches nothing and no text is written.
            switch (type)
            {
                case EventLogEntryType.Error:
                    {
                        Console.Error.WriteLine(msg);
                        break;
                    }
                case EventLogEntryType.Warning:
                case EventLogEntryType.Information:
                case EventLogEntryType.SuccessAudit:
                case EventLogEntryType.FailureAudit:
                    {
                        Console.WriteLine(msg);
                        break;
                    }
            }
        }

        #endregion
    }
}
