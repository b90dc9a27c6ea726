// Replaces the framework's nullable helper of Zenletia.Common.AST (not in the first commit): generated
// Copy methods (037) take optional members as Option<T>? and unpack the given ones with IsNotNull.
namespace Zenletia.Common.AST;

public static class NullableExtensions
{
    /// <summary>True when <paramref name="value"/> holds a value, which is then given in <paramref name="result"/>.</summary>
    public static bool IsNotNull<T>(this T? value, out T result) where T : struct
    {
        result = value.GetValueOrDefault();
        return value.HasValue;
    }
}
