/*
 * Code-model entities that write C# source text to a StringWriter: literal values, string arrays,
 * raw text expressions, methods and constructors. Each one uses GenerateInvocation to appear
 * inside an expression. The value-like entities throw from GenerateDeclaration because they never
 * stand alone as declarations, while Method writes a full signature and body after the base
 * member's declaration. ConstructorMethod reads its class's fields at call time to append
 * assignments for initial values not written at the declaration, so InitializeFields should run
 * after the fields have been added.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Resources;

namespace TelvoNia.ClassFromConfig.Model.Language
{
  public class LiteralValue : BaseEntity
  {
    private object _value;
    private bool _escapeStrings;

    public LiteralValue(object value)
    {
      _value = value;
      // A null value leaves Type unset by this constructor, because there is no runtime type to
      // read.
      if (value != null)
      {
        Type = value.GetType();
      }
      _escapeStrings = true;
    }

    public object Value
    {
      get { return _value; }
      set { _value = value; }
    }

    public bool EscapeStrings
    {
      get { return _escapeStrings; }
      set { _escapeStrings = value; }
    }

    public override void GenerateDeclaration(StringWriter sw)
    {
      throw new InvalidOperationException();
    }

    public override void GenerateInvocation(StringWriter sw)
    {
      if (_value == null)
      {
        sw.Write("null");
      }
      else if (_value is string)
      {
        // Backslashes are doubled before quotes are escaped, so the backslash added for a quote is
        // not doubled again: say "hi" C:\x is written as "say \"hi\" C:\\x".
        sw.Write('"');
        if (EscapeStrings)
        {
          sw.Write(_value.ToString().Replace("\\", "\\\\").Replace("\"", "\\\""));
        }
        else
        {
          sw.Write(_value.ToString());
        }
        sw.Write('"');
      }
      else if (_value is bool)
      {
        if ((bool)_value)
        {
          sw.Write("true");
        }
        else
        {
          sw.Write("false");
        }
      }
      else if (_value is DateTime)
      {
        throw new NotSupportedException();
      }
      else
      {
        // Other values such as int or double are formatted with the invariant culture, so 1.5 is
        // written as 1.5 and never as 1,5, whatever the machine locale.
        sw.Write(Convert.ToString(_value, CultureInfo.InvariantCulture));
      }
    }
  }

  public class LiteralValueArray : LiteralValue
  {
    private readonly List<LiteralValue> _items;

    public LiteralValueArray(object[] items)
      : base(items)
    {
      // The base constructor sets Type to the array type; this replaces it with the element type,
      // which GenerateInvocation compares with string.
      Type = items.GetType().GetElementType();
      _items = new List<LiteralValue>();
      foreach (var item in items)
      {
        _items.Add(new LiteralValue(item));
      }
    }

    public LiteralValueArray(Type type)
      : base(null)
    {
      Type = type;
      _items = new List<LiteralValue>();
    }

    public List<LiteralValue> Items
    {
      get { return _items; }
    }

    public override void GenerateDeclaration(StringWriter sw)
    {
      throw new InvalidOperationException();
    }

    public override void GenerateInvocation(StringWriter sw)
    {
      if (Value == null)
      {
        sw.Write("null");
      }
      else if (Type == typeof(string))
      {
        sw.Write("new string[] ");
        sw.Write("{ ");
        // Items are separated by a comma and a space, so the items a and b are written as new
        // string[] { "a", "b" }.
        for (int n = 0; n < _items.Count; n++)
        {
          _items[n].GenerateInvocation(sw);
          if (n < _items.Count - 1)
          {
            sw.Write(", ");
          }
        }
        sw.Write(" }");
      }
      else
      {
        throw new NotSupportedException();
      }
    }
  }

  public class TextExpression : BaseEntity
  {
    private object _exp;

    public TextExpression(object exp)
    {
      _exp = exp;
    }

    public TextExpression(object exp, Type type)
    {
      _exp = exp;
      Type = type;
    }
    public object Expression
    {
      get { return _exp; }
      set { _exp = value; }
    }

    public override void GenerateDeclaration(StringWriter sw)
    {
      throw new InvalidOperationException();
    }

    public override void GenerateInvocation(StringWriter sw)
    {
      // A null expression writes nothing, leaving an empty slot instead of the word null.
      if (_exp != null)
      {
        sw.Write(_exp.ToString());
      }
    }
  }

  public class Method : Member
  {
    private string _body;
    private GeneratableList _parameters = new GeneratableList(", ");

    public Method(string name) : base(name)
    {
    }

    public Method(string name, Type type) : base(name, type)
    {
    }

    public Method(string name, Type type, AccessModifiers access, Modifiers modifier) : base(name, type, access, modifier)
    {
    }

    public GeneratableList Parameters
    {
      get { return _parameters; }
    }

    public string Body
    {
      get { return _body; }
      set { _body = value; }
    }

    public override void GenerateDeclaration(StringWriter sw)
    {
      base.GenerateDeclaration(sw);
      // A method named this is an indexer signature, so its parameter list goes in brackets and
      // not in parentheses.
      if (Name == "this")
      {
        sw.Write('[');
      }
      else
      {
        sw.Write('(');
      }
      if (_parameters != null)
      {
        _parameters.GenerateDeclaration(sw);
      }
      if (Name == "this")
      {
        sw.WriteLine(']');
      }
      else
      {
        sw.WriteLine(')');
      }
      sw.WriteLine('{');
      if (Body != null)
      {
        Helpers.WriteMultiline(Body, sw);
      }
      sw.WriteLine('}');
    }
    public override void GenerateInvocation(StringWriter sw)
    {
      base.GenerateInvocation(sw);
      sw.Write('(');
      if (_parameters != null)
      {
        _parameters.GenerateInvocation(sw);
      }
      sw.Write(")");
    }
  }

  public class ConstructorMethod : Method
  {
    private Class _class;

    public ConstructorMethod(Class c)
      : base(c.Name, new ConstructorType())
    {
      _class = c;
    }

    public ConstructorMethod(Class c, AccessModifiers access, Modifiers modifiers)
      : base(c.Name, new ConstructorType(), access, modifiers)
    {
      _class = c;
    }

    public override void GenerateInvocation(StringWriter sw)
    {
      // Putting new before the base method's call text turns it into an object creation
      // expression.
      sw.Write("new ");
      base.GenerateInvocation(sw);
    }

    public void InitializeFields()
    {
      StringWriter sw = new StringWriter();
      foreach (Field field in _class.Fields)
      {
        // Only fields whose initial value is not written at the declaration get an assignment
        // here, so no field is initialised twice.
        if (field.InitialValue != null && !field.AssignValueWhenDeclared)
        {
          sw.Write(field.Name);
          sw.Write(" = ");
          field.InitialValue.GenerateInvocation(sw);
          sw.WriteLine(';');
        }
      }
      // The trailing line break is trimmed so the body ends on the last assignment; any existing
      // Body text comes first, and a null Body concatenates as empty.
      Body = Body + sw.ToString().TrimEnd(new char[] { '\n', '\r' });
    }

    internal void CreateComment()
    {
      this.Comment.Summary = string.Format("Initializes an instance of the {0} class", _class.Name);
    }
  }
}
