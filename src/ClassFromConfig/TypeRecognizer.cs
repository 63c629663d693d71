/*
 * Guesses the narrowest type for a configuration value string, trying only the kinds that the
 * options enable and falling back to string.
 */
using System;

namespace TelvoNia.ClassFromConfig
{
  public class TypeRecognizer
  {
    public static Type RecognizeType(string value, TypeRecognitionOptions typeOptions)
    {
      Type result = typeof(string);
      bool b;
      int iResult;
      double dResult;
      DateTime dtResult;
      if (typeOptions.Boolean && bool.TryParse(value, out b))
      {
        result = typeof(bool);
      }
      else if (typeOptions.Integer && int.TryParse(value, out iResult))
      {
        result = typeof(int);
      }
      else if (typeOptions.Array)
      {
        string[] array = value.Split(typeOptions.ArrayDelimiters, StringSplitOptions.None);
        if (array.Length > 1)
        {
          result = typeof(string[]);
        }
      }
      // This second pass runs only when nothing has matched yet, so "12" becomes int before double
      // is tried and, with comma delimiters, "a,b" becomes string[] before DateTime is tried;
      // "1.5" fails int and reaches double.
      if (result.Equals(typeof(string)))
      {
        if (typeOptions.Double && double.TryParse(value, out dResult))
        {
          result = typeof(double);
        }
        else if (typeOptions.DateTime && DateTime.TryParse(value, out dtResult))
        {
          result = typeof(DateTime);
        }
        else
        {
          result = typeof(string);
        }
      }
      return result;
    }
  }
}
