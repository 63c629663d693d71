/*
 * Gives each test its own temp folder and runs the program in-process through
 * CommandLine.Run<Program>, with console output and errors captured into Output. Tests write files
 * with WriteConfig, call Run, then read Output and the generated file; Output holds only the most
 * recent run's text. Dispose deletes the folder and everything in it.
 */
using System;
using System.IO;
using ConsoleFx;
using TelvoNia.ClassFromConfig;
using Xunit;

// The program writes to Console, so the tests capture it one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ClassFromConfig.Tests
{
    /// <summary>
    /// A temp folder for one test, and a run of the program as Main runs it.
    /// </summary>
    public abstract class ProgramRun : IDisposable
    {
        /// <summary>
        /// A new GUID per instance; xUnit creates one instance per test, so no two tests share a
        /// folder.
        /// </summary>
        protected readonly string Folder = Path.Combine(Path.GetTempPath(), "cfc-" + Guid.NewGuid().ToString("N"));
        protected string Output;

        protected ProgramRun()
        {
            Directory.CreateDirectory(Folder);
        }

        public void Dispose()
        {
            Directory.Delete(Folder, true);
        }

        protected string WriteConfig(string body, string fileName = "App.config")
        {
            string path = Path.Combine(Folder, fileName);
            File.WriteAllText(path, "<?xml version=\"1.0\" encoding=\"utf-8\"?>\n<configuration>\n" + body + "\n</configuration>\n");
            return path;
        }

        protected int Run(params string[] args)
        {
            TextWriter stdout = Console.Out, stderr = Console.Error;
            StringWriter captured = new StringWriter();
            Console.SetOut(captured);
            // Both streams go to the same writer, so error messages and usage text land in Output
            // in the order they were written.
            Console.SetError(captured);
            try
            {
                return CommandLine.Run<Program>(args);
            }
            finally
            {
                // Runs even if Run throws, so the real console is always restored and Output still
                // gets whatever was written.
                Console.SetOut(stdout);
                Console.SetError(stderr);
                Output = captured.ToString();
            }
        }

        protected string Generated(string fileName = "Config.cs")
        {
            return File.ReadAllText(Path.Combine(Folder, fileName));
        }
    }
}
