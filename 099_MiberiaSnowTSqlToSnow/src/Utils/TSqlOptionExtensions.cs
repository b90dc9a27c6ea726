using Zenletia.Common.AST;

namespace Miberia.Snow.TSqlToSnow.Utils;

/// <summary>
/// Reads an optional node in the Try form TSqlDeclaredTableValuedBodyContract uses.
/// </summary>
internal static class TSqlOptionExtensions
{
    /// <summary>
    /// Whether the option holds a value; the value, or the default when it holds none.
    /// </summary>
    public static bool TryGetValue<T>(this Option<T> option, out T value)
    {
        value = option.GetValueOrDefault();
        return option.HasValue;
    }
}
