/*
 * Models a generated ConfigurationElementCollection subclass whose members are created as a side
 * effect of assigning the element type. Setting ElementType adds a CreateNewElement override, a
 * GetElementKey override keyed on the element's first property, and int and string indexers. When
 * the element's XML name is not "add", it also adds a ConfigurationCollection attribute and
 * CollectionType and ElementName overrides, so the collection reads custom-named child nodes as a
 * BasicMap.
 */
using System;
using TelvoNia.ClassFromConfig.Model.Language;
using System.Configuration;

namespace TelvoNia.ClassFromConfig.Model
{
  public class ConfigElementCollectionClass : ConfigElementClass
  {
    /// <summary>
    /// The element class held by the collection; the three-argument constructor leaves it unset
    /// until ElementType is assigned.
    /// </summary>
    private ConfigElementClass _elementType;

    public ConfigElementCollectionClass(string name, string nodeName, Namespace ns) : base(name, nodeName, ns)
    {
      Type = typeof(ConfigurationElementCollection);
    }
    public ConfigElementCollectionClass(string name, string nodeName, Namespace ns, ConfigElementClass elementType) : base(name, nodeName, ns)
    {
      ElementType = elementType;
      Type = typeof(ConfigurationElementCollection);
    }
    public ConfigElementClass ElementType
    {
      get { return _elementType; }
      // Each assignment appends members and does not replace them, so it should happen once per
      // instance; a second assignment would add duplicate methods and indexers.
      set
      {
        _elementType = value;
        ClassType classType = new ClassType(_elementType);
        Method createMethod = new Method("CreateNewElement", typeof(ConfigurationElement), AccessModifiers.Protected, Modifiers.Override);
        createMethod.Body = string.Format("return new {0}();", _elementType.Name);
        Methods.Add(createMethod);
        Method elementKey = new Method("GetElementKey", typeof(object), AccessModifiers.Protected, Modifiers.Override);
        elementKey.Parameters.Add(new MethodParameter("element", typeof(ConfigurationElement)));
        // The key is the element's first property, so the element type needs at least one property
        // and that property should tell entries apart; an element Server with properties Name and
        // Port yields return ((Server)element).Name;.
        elementKey.Body = string.Format("return (({0})element).{1};", _elementType.Name, (_elementType.Properties[0] as Property).Name);
        Methods.Add(elementKey);
        IndexedProperty indexedProperty = new IndexedProperty(classType, AccessModifiers.Public, Modifiers.None, new MethodParameter("index", typeof(int)));
        indexedProperty.Getter = string.Format("return ({0})BaseGet(index);", _elementType.Name);
        indexedProperty.Comment.Summary = string.Format("Provides access to individual {0} elements.", _elementType.Name);
        Properties.Add(indexedProperty);
        // Modifiers.New hides the string indexer inherited from ConfigurationElement.
        indexedProperty = new IndexedProperty(classType, AccessModifiers.Public, Modifiers.New, new MethodParameter("name", typeof(string)));
        indexedProperty.Getter = string.Format("return ({0})BaseGet(name);", _elementType.Name);
        indexedProperty.Comment.Summary = string.Format("Provides access to individual {0}  elements.", _elementType.Name);
        Properties.Add(indexedProperty);

        // Child nodes named add work with the collection's default naming; any other name needs
        // the attribute and overrides emitted here.
        if (IsCustomElementName)
        {
          TelvoNia.ClassFromConfig.Model.Language.Attribute cfgCollectionAttribute = new TelvoNia.ClassFromConfig.Model.Language.Attribute("ConfigurationCollection");
          TextExpression expr = new TextExpression(string.Format("typeof({0})", _elementType.Name));
          cfgCollectionAttribute.Arguments.Add(expr);
          expr = new TextExpression(string.Format("AddItemName=\"{0}\"", _elementType.Name));
          cfgCollectionAttribute.Arguments.Add(expr);
          expr = new TextExpression("CollectionType=ConfigurationElementCollectionType.BasicMap");
          cfgCollectionAttribute.Arguments.Add(expr);
          Attributes.Add(cfgCollectionAttribute);
          Property collectionTypeProp = new Property("CollectionType", typeof(ConfigurationElementCollectionType), AccessModifiers.Public, Modifiers.Override);
          collectionTypeProp.Getter = "return ConfigurationElementCollectionType.BasicMap;";
          collectionTypeProp.Comment.Summary = "Gets the type of the System.Configuration.ConfigurationElementCollection.";
          Properties.Add(collectionTypeProp);
          Property elementNameProp = new Property("ElementName", typeof(string), AccessModifiers.Protected, Modifiers.Override);
          elementNameProp.Getter = string.Format("return \"{0}\";", _elementType.NodeName);
          Properties.Add(elementNameProp);
        }
      }
    }
    public bool IsCustomElementName 
    {
      get
      {
        return _elementType.NodeName != "add";
      }
    }
  }
}
