/*
 * Indents generated source automatically. Each string write is sorted into one of five cases: a
 * line break, an opening token, a closing token, a multi-line block, or plain text. Opening tokens
 * lengthen a shared indent string and closing tokens shorten it. Two flags record whether the next
 * text starts a fresh line or must first emit a pending line break. Only the string overloads of
 * Write and WriteLine are overridden here, so tokens and line breaks are indented only when they
 * are sent as whole strings.
 */
using System;	// Environment
using System.IO; // StringWriter
using System.Text; // StringBuilder

namespace TelvoNia.ClassFromConfig
{
    public class IndentStringWriter : StringWriter
    {
        #region Fields

        /// <summary>
        /// Count of open blocks. It can drop below zero when more closing than opening tokens
        /// arrive, and in that case the indent string is not shortened.
        /// </summary>
        int indentLevel = 0;
        /// <summary>
        /// True when the next plain text begins a line and so needs the current indent written
        /// before it.
        /// </summary>
        bool _lineStarted = false;
        /// <summary>
        /// Set after an opening or closing token so that the following Write first emits a line
        /// break. WriteLine clears it because the line has already been ended.
        /// </summary>
        bool _newLine = false;
        /// <summary>
        /// Current indent: one IndentStep appended per open block.
        /// </summary>
        string _indent = "";
        string _indentStep = "\t";
        string _indentAfter = "{";
        string _unindentOn = "}";

        #endregion

        #region Constructors

        public IndentStringWriter()
            : base()
        {
        }

        public IndentStringWriter(StringBuilder sb)
            : base(sb)
        {
        }

        #endregion

        #region Properties

        public string IndentStep
        {
            get { return _indentStep; }
            set { _indentStep = value; }
        }

        public string IndentAfter
        {
            get { return _indentAfter; }
            set { _indentAfter = value; }
        }

        public string UnindentOn
        {
            get { return _unindentOn; }
            set { _unindentOn = value; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Example with the default tab step: WriteLine("{") writes "{", makes the indent one tab
        /// and ends the line. WriteLine("x") then writes a tab before "x". WriteLine("}") removes
        /// the tab and writes "}" at column zero.
        /// </summary>
        public override void Write(string value)
        {
            if (_newLine)
            {
                base.WriteLine();
                _newLine = false;
            }

            if (value == Environment.NewLine)
            {
                base.WriteLine();
                _newLine = false;
                _lineStarted = true;
            }
            else if (value == _indentAfter)
            {
                base.Write(_indent + value);
                ++indentLevel;

                _indent += _indentStep;

                _lineStarted = true;
                _newLine = true;
            }
            else if (value == UnindentOn)
            {
                // The level is lowered before writing, so the closing token lines up with the text
                // outside the block.
                --indentLevel;
                if (indentLevel >= 0)
                    _indent = _indent.Remove(_indent.Length - _indentStep.Length);

                base.Write(_indent + value);

                _lineStarted = true;
                _newLine = true;
            }
            else if (_indent.Length > 0 && value.Contains(Environment.NewLine))
            {
                // Every line except the last goes through WriteLine and gets the indent. The last
                // piece is written without a line break so following text can continue it.
                string[] values = SplitLines(value);

                for (int index = 0; index < values.Length - 1; index++)
                    WriteLine(values[index]);

                if (values.Length > 0)
                    Write(values[values.Length - 1]);

            }
            else
            {
                if (_lineStarted)
                    base.Write(_indent);

                base.Write(value);
                _lineStarted = false;
            }
        }

        static string[] SplitLines(string s)
        {
            return s.Split(new string[] { Environment.NewLine }, StringSplitOptions.None);
        }

        public override void WriteLine()
        {
            base.WriteLine();
            _newLine = false;
            _lineStarted = true;
        }

        public override void WriteLine(string value)
        {
            Write(value);
            base.WriteLine();
            _newLine = false;
            _lineStarted = true;
        }

        #endregion
    }
}
