// Stand-in for Xamarin.Android's Java interop types (Java.Lang, Java.Lang.Reflect, Java.Interop) and Org.Json:
// a Java object is a plain .NET object; Class and Method reflect over its .NET type.
using System;
using System.Linq;
using System.Reflection;

namespace Java.Lang
{
    public interface ICharSequence
    {
    }

    public class Object
    {
        internal object Boxed;

        public Object()
        {
        }

        internal Object(object value)
        {
            Boxed = value;
        }

        public Class Class => new Class(GetType());

        internal static Object Wrap(object value) => value == null ? null : value as Object ?? new Object(value);

        public override string ToString() => Boxed != null ? Boxed.ToString() : base.ToString();

        public static explicit operator bool(Object o) => (bool)o.Boxed;
    }

    public class String : Object, ICharSequence
    {
        public String(string value) : base(value)
        {
        }
    }

    public sealed class Class : Object
    {
        private readonly Type _type;

        internal Class(Type type)
        {
            _type = type;
        }

        // Java's getX() is the .NET property X.
        public Reflect.Method GetMethod(string name, params Class[] parameterTypes)
        {
            // parameterTypes is ignored here, and the first public method whose name matches
            // ignoring case is taken, where Java's getMethod matches the exact name and the
            // parameter types; a method not found throws .NET's MissingMethodException rather than
            // Java's NoSuchMethodException.
            var method = _type.GetMethods().FirstOrDefault(m => string.Equals(m.Name, name, StringComparison.OrdinalIgnoreCase))
                ?? (name.StartsWith("get") ? _type.GetProperty(name.Substring(3), BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase)?.GetMethod : null);
            return new Reflect.Method(method ?? throw new MissingMethodException(_type.Name, name));
        }
    }
}

namespace Java.Lang.Reflect
{
    public sealed class Method : Java.Lang.Object
    {
        private readonly MethodInfo _method;

        internal Method(MethodInfo method)
        {
            _method = method;
        }

        public Java.Lang.Object Invoke(Java.Lang.Object obj, params Java.Lang.Object[] args) => Java.Lang.Object.Wrap(_method.Invoke(obj, args));
    }
}

namespace Java.Interop
{
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class ExportAttribute : Attribute
    {
    }
}

namespace Org.Json
{
    public class JSONObject : Java.Lang.Object
    {
    }
}
