/*
 * Extension methods that answer common questions about a System.Type by going through GetTypeInfo.
 * Each one returns the matching TypeInfo result.
 */
using System.Reflection;

namespace teltaRo.Core.Common.PCLSupport;


public static class Reflection
{
    /// <summary>
    /// True when a value of srctype can be stored in a variable of type; for example,
    /// typeof(object).IsAssignableFrom(typeof(string)) is true.
    /// </summary>
    public static bool IsAssignableFrom(this System.Type type, System.Type srctype)
    {
        return type.GetTypeInfo().IsAssignableFrom(srctype.GetTypeInfo());
    }

    public static bool IsClass(this System.Type type)
    {
        return type.GetTypeInfo().IsClass;
    }

    public static bool IsPrimitive(this System.Type type)
    {
        return type.GetTypeInfo().IsPrimitive;
    }


    public static bool IsInterface(this System.Type type)
    {
        return type.GetTypeInfo().IsInterface;
    }

    public static bool IsGenericType(this System.Type type)
    {
        return type.GetTypeInfo().IsGenericType;
    }


}
