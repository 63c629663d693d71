// Stand-in for the ConsoleFx command-line library (not served by any registry):
// parses the command line against the switches a ConsoleProgram declares and runs it.
using System;
using System.Collections.Generic;
using System.Reflection;
using ConsoleFx.Validators;

namespace ConsoleFx
{
    public static class CommandLine
    {
        public static int Run<T>(string[] args) where T : ConsoleProgram, new()
        {
            T program = new T();
            CommandLineAttribute options = typeof(T).GetCustomAttribute<CommandLineAttribute>() ?? new CommandLineAttribute();
            try
            {
                List<string> parameters = new List<string>();
                List<MethodInfo> switches = new List<MethodInfo>();
                List<string[]> switchParameters = new List<string[]>();

                foreach (string arg in args)
                {
                    if (!arg.StartsWith("-"))
                    {
                        parameters.Add(arg);
                        continue;
                    }

                    int colon = arg.IndexOf(':');
                    string name = colon < 0 ? arg.Substring(1) : arg.Substring(1, colon - 1);
                    string[] values = colon < 0 ? new string[0] : arg.Substring(colon + 1).Split(',');

                    MethodInfo method = FindSwitch(typeof(T), name);
                    if (method == null)
                        throw new ArgumentException(string.Format("Unknown switch -{0}", name));

                    SwitchAttribute attribute = method.GetCustomAttribute<SwitchAttribute>();
                    if (values.Length < attribute.MinParameters || values.Length > attribute.MaxParameters)
                        throw new ArgumentException(string.Format("Wrong number of parameters for switch -{0}", name));
                    if (switches.FindAll(m => m == method).Count >= attribute.MaxOccurences)
                        throw new ArgumentException(string.Format("Switch -{0} is given too many times", name));

                    foreach (ValidatorAttribute validator in method.GetCustomAttributes<ValidatorAttribute>())
                        validator.Validate(name, values);

                    switches.Add(method);
                    switchParameters.Add(values);
                }

                if (!IsUsageValid(typeof(T), parameters.Count, switches))
                    throw new ArgumentException("Invalid combination of parameters and switches");

                for (int i = 0; i < switches.Count; i++)
                    switches[i].Invoke(program, new object[] { switchParameters[i] });

                if (program.ShowHelp)
                {
                    program.DisplayUsage();
                    return 0;
                }

                return program.ExecuteNormal(parameters.ToArray());
            }
            catch (Exception ex)
            {
                program.DefaultErrorHandler(ex is TargetInvocationException && ex.InnerException != null ? ex.InnerException : ex);
                if (options.DisplayUsageOnError)
                    program.DisplayUsage();
                return -1;
            }
        }

        private static MethodInfo FindSwitch(Type type, string name)
        {
            foreach (MethodInfo method in type.GetMethods(BindingFlags.Public | BindingFlags.Instance))
            {
                SwitchAttribute attribute = method.GetCustomAttribute<SwitchAttribute>();
                if (attribute != null && (name.Equals(attribute.Name, StringComparison.OrdinalIgnoreCase)
                    || name.Equals(attribute.ShortName, StringComparison.OrdinalIgnoreCase)))
                    return method;
            }
            return null;
        }

        /// <summary>
        /// A command line is valid when some usage group accepts it: the count of positional
        /// parameters in its range, its required switches present and its never-switches absent.
        /// </summary>
        private static bool IsUsageValid(Type type, int parameterCount, List<MethodInfo> switches)
        {
            ParameterUsageAttribute[] groups = (ParameterUsageAttribute[])type.GetCustomAttributes(typeof(ParameterUsageAttribute), false);
            if (groups.Length == 0)
                return true;

            foreach (ParameterUsageAttribute group in groups)
            {
                bool valid = parameterCount >= group.MinOccurences && parameterCount <= group.MaxOccurences;
                foreach (MethodInfo method in type.GetMethods(BindingFlags.Public | BindingFlags.Instance))
                {
                    foreach (SwitchUsageAttribute usage in method.GetCustomAttributes<SwitchUsageAttribute>())
                    {
                        if (usage.Group == group.Group
                            && ((usage.Usage == SwitchUsage.Required && !switches.Contains(method))
                                || (usage.Usage == SwitchUsage.Never && switches.Contains(method))))
                            valid = false;
                    }
                }
                if (valid)
                    return true;
            }
            return false;
        }
    }
}
