/*
 * Holds one on/off flag per value kind, plus the strings that separate array items. The
 * constructor sets every flag to the same value and the delimiters to a single pipe.
 */
using System;

namespace TelvoNia.ClassFromConfig
{
    public class TypeRecognitionOptions
    {
        public bool Boolean;
        public bool Integer;
        public bool Double;
        public bool DateTime;
        public bool Array;
        public string[] ArrayDelimiters;
        public TypeRecognitionOptions(bool value)
        {
            Boolean = value;
            Integer = value;
            Double = value;
            DateTime = value;
            Array = value;
            // The default delimiter list is a single "|"; SetAll changes only the flags and leaves
            // the delimiters untouched.
            ArrayDelimiters = new string[] { "|" };
        }

        public void SetAll(bool value)
        {
            Boolean = value;
            Integer = value;
            Double = value;
            DateTime = value;
            Array = value;
        }
    }
}
