// Stand-in for the ConsoleFx command-line library (not served by any registry):
// validators that check the parameters of each switch occurrence.
using System;
using System.IO;
using System.Text.RegularExpressions;

namespace ConsoleFx.Validators
{
    public enum PathType
    {
        File
    }

    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
    public abstract class ValidatorAttribute : Attribute
    {
        private int _parameterIndex;

        /// <param name="parameterIndex">The parameter to check; -1 checks every parameter.</param>
        protected ValidatorAttribute(int parameterIndex)
        {
            _parameterIndex = parameterIndex;
        }

        public void Validate(string switchName, string[] parameters)
        {
            for (int i = 0; i < parameters.Length; i++)
            {
                if ((_parameterIndex < 0 || _parameterIndex == i) && !IsValid(parameters[i]))
                    throw new ArgumentException(string.Format("Invalid value \"{0}\" for switch -{1}", parameters[i], switchName));
            }
        }

        protected abstract bool IsValid(string parameter);
    }

    public sealed class RegexValidatorAttribute : ValidatorAttribute
    {
        private string _pattern;

        public RegexValidatorAttribute(int parameterIndex, string pattern) : base(parameterIndex)
        {
            _pattern = pattern;
        }

        protected override bool IsValid(string parameter)
        {
            return Regex.IsMatch(parameter, _pattern);
        }
    }

    public sealed class LookupValidatorAttribute : ValidatorAttribute
    {
        private string[] _values;
        private bool _ignoreCase;

        public LookupValidatorAttribute(int parameterIndex, string values) : base(parameterIndex)
        {
            _values = values.Split(',');
        }

        public bool IgnoreCase
        {
            get { return _ignoreCase; }
            set { _ignoreCase = value; }
        }

        protected override bool IsValid(string parameter)
        {
            StringComparison comparison = _ignoreCase ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal;
            foreach (string value in _values)
            {
                if (value.Equals(parameter, comparison))
                    return true;
            }
            return false;
        }
    }

    public sealed class PathValidatorAttribute : ValidatorAttribute
    {
        private bool _checkIfExists;
        private PathType _pathType;

        public PathValidatorAttribute(int parameterIndex) : base(parameterIndex)
        {
        }

        public bool CheckIfExists
        {
            get { return _checkIfExists; }
            set { _checkIfExists = value; }
        }

        public PathType PathType
        {
            get { return _pathType; }
            set { _pathType = value; }
        }

        protected override bool IsValid(string parameter)
        {
            return !_checkIfExists || File.Exists(parameter);
        }
    }
}
