/*
 * Subclasses System.Type with no state of its own and answers only Name and FullName, both as
 * empty strings. Every other reflection member throws a plain Exception, including BaseType and
 * Namespace, which ClassType does answer. Wherever generated text writes this type's Name or
 * FullName, nothing is added, so only the surrounding text remains.
 */
using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Globalization;

namespace TelvoNia.ClassFromConfig.Model.Language
{
    /// <summary>
    /// Holds no fields, so every instance behaves identically.
    /// </summary>
    public class ConstructorType : Type
    {
        #region Type Extended Members

        public override Assembly Assembly
        {
            get { throw new Exception("The method or operation is not implemented."); }
        }

        public override string AssemblyQualifiedName
        {
            get { throw new Exception("The method or operation is not implemented."); }
        }

        /// <summary>
        /// Unlike ClassType, which reads its base type from the wrapped model, this throws.
        /// </summary>
        public override Type BaseType
        {
            get { throw new Exception("The method or operation is not implemented."); }
        }

        /// <summary>
        /// Empty rather than null, so concatenating it into generated text contributes nothing.
        /// </summary>
        public override string FullName
        {
            get { return ""; }
        }

        public override Guid GUID
        {
            get { throw new Exception("The method or operation is not implemented."); }
        }

        /// <summary>
        /// Because this throws, inherited flags such as IsClass and IsPublic throw too.
        /// </summary>
        protected override TypeAttributes GetAttributeFlagsImpl()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        protected override ConstructorInfo GetConstructorImpl(BindingFlags bindingAttr, Binder binder, CallingConventions callConvention, Type[] types, ParameterModifier[] modifiers)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public override ConstructorInfo[] GetConstructors(BindingFlags bindingAttr)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public override Type GetElementType()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public override EventInfo GetEvent(string name, BindingFlags bindingAttr)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public override EventInfo[] GetEvents(BindingFlags bindingAttr)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public override FieldInfo GetField(string name, BindingFlags bindingAttr)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public override FieldInfo[] GetFields(BindingFlags bindingAttr)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public override Type GetInterface(string name, bool ignoreCase)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public override Type[] GetInterfaces()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public override MemberInfo[] GetMembers(BindingFlags bindingAttr)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        protected override MethodInfo GetMethodImpl(string name, BindingFlags bindingAttr, Binder binder, CallingConventions callConvention, Type[] types, ParameterModifier[] modifiers)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public override MethodInfo[] GetMethods(BindingFlags bindingAttr)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public override Type GetNestedType(string name, BindingFlags bindingAttr)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public override Type[] GetNestedTypes(BindingFlags bindingAttr)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public override PropertyInfo[] GetProperties(BindingFlags bindingAttr)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        protected override PropertyInfo GetPropertyImpl(string name, BindingFlags bindingAttr, Binder binder, Type returnType, Type[] types, ParameterModifier[] modifiers)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        protected override bool HasElementTypeImpl()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        /// <summary>
        /// Throws, so nothing can be created or invoked through this Type.
        /// </summary>
        public override object InvokeMember(string name, BindingFlags invokeAttr, Binder binder, object target, object[] args, ParameterModifier[] modifiers, CultureInfo culture, string[] namedParameters)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        /// <summary>
        /// Inherited checks such as IsArray route through these Impl methods and therefore throw as
        /// well.
        /// </summary>
        protected override bool IsArrayImpl()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        protected override bool IsByRefImpl()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        protected override bool IsCOMObjectImpl()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        protected override bool IsPointerImpl()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        protected override bool IsPrimitiveImpl()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public override Module Module
        {
            get { throw new Exception("The method or operation is not implemented."); }
        }

        /// <summary>
        /// Throws instead of returning an empty string. Code that reads Namespace from an arbitrary
        /// Type, such as MethodParameter comparing it with "System" for non-ClassType types, will
        /// throw on a ConstructorType.
        /// </summary>
        public override string Namespace
        {
            get { throw new Exception("The method or operation is not implemented."); }
        }

        public override Type UnderlyingSystemType
        {
            get { throw new Exception("The method or operation is not implemented."); }
        }

        public override object[] GetCustomAttributes(Type attributeType, bool inherit)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public override object[] GetCustomAttributes(bool inherit)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public override bool IsDefined(Type attributeType, bool inherit)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        /// <summary>
        /// Empty, like FullName.
        /// </summary>
        public override string Name
        {
            get { return ""; }
        }

        #endregion
    }
}
