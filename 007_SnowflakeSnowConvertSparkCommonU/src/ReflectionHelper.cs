/*
 * Reads and writes non-public instance fields by name, including private fields declared on base
 * classes.
 */
using System.Reflection;

namespace Snowflake.SnowConvert.SparkCommon.Utils;

public static class ReflectionHelper
{
    public static FieldInfo? GetInheritedFieldInfo(object obj, string fieldName)
    {
        if (obj == null || fieldName == null)
        {
            return null;
        }

        var type = obj.GetType();

        FieldInfo? f = null;
        // GetField does not return a base class's private fields, so each type from the runtime
        // type upward is searched, stopping before System.Object. Public fields never match.
        for (; f == null && type.BaseType != null; type = type.BaseType)
        {
            f = type.GetField(fieldName, BindingFlags.Instance | BindingFlags.NonPublic);
        }

        return f;
    }

    public static T? GetInheritedField<T>(object obj, string fieldName) where T : class
    {
        var fieldInfo = GetInheritedFieldInfo(obj, fieldName);
        if (fieldInfo != null)
        {
            // A value that is not a T throws InvalidCastException. A missing field gives null, and
            // SetInheritedField then does nothing.
            return (T)fieldInfo.GetValue(obj);
        }

        return null;
    }

    public static void SetInheritedField<T>(object obj, string fieldName, T value) where T : class
    {
        var fieldInfo = GetInheritedFieldInfo(obj, fieldName);
        fieldInfo?.SetValue(obj, value);
    }
}
