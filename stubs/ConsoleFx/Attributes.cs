// Stand-in for the ConsoleFx command-line library (not served by any registry):
// the attributes that describe a ConsoleProgram's switches and usage groups.
using System;

namespace ConsoleFx
{
    public enum CommandLineGrouping
    {
        Both
    }

    public enum SwitchUsage
    {
        Optional,
        Required,
        Never
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class CommandLineAttribute : Attribute
    {
        private bool _displayUsageOnError = true;
        private CommandLineGrouping _grouping = CommandLineGrouping.Both;

        public bool DisplayUsageOnError
        {
            get { return _displayUsageOnError; }
            set { _displayUsageOnError = value; }
        }

        public CommandLineGrouping Grouping
        {
            get { return _grouping; }
            set { _grouping = value; }
        }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class ParameterUsageAttribute : Attribute
    {
        private int _group;
        private int _minOccurences;
        private int _maxOccurences = int.MaxValue;

        public ParameterUsageAttribute(int group)
        {
            _group = group;
        }

        public int Group
        {
            get { return _group; }
        }

        public int MinOccurences
        {
            get { return _minOccurences; }
            set { _minOccurences = value; }
        }

        public int MaxOccurences
        {
            get { return _maxOccurences; }
            set { _maxOccurences = value; }
        }
    }

    [AttributeUsage(AttributeTargets.Method)]
    public sealed class SwitchAttribute : Attribute
    {
        private string _name;
        private string _shortName;
        private int _minParameters;
        private int _maxParameters = int.MaxValue;
        private int _maxOccurences = 1;

        public SwitchAttribute(string name)
        {
            _name = name;
        }

        public string Name
        {
            get { return _name; }
        }

        public string ShortName
        {
            get { return _shortName; }
            set { _shortName = value; }
        }

        public int MinParameters
        {
            get { return _minParameters; }
            set { _minParameters = value; }
        }

        public int MaxParameters
        {
            get { return _maxParameters; }
            set { _maxParameters = value; }
        }

        public int MaxOccurences
        {
            get { return _maxOccurences; }
            set { _maxOccurences = value; }
        }
    }

    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
    public sealed class SwitchUsageAttribute : Attribute
    {
        private int _group;
        private SwitchUsage _usage;

        public SwitchUsageAttribute(int group, SwitchUsage usage)
        {
            _group = group;
            _usage = usage;
        }

        public int Group
        {
            get { return _group; }
        }

        public SwitchUsage Usage
        {
            get { return _usage; }
        }
    }
}
