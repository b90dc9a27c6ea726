/*
 * Maps Informatica PowerCenter workflow variable data types to default value strings, matched
 * case-insensitively, so a caller can supply a value for a variable that has none.
 */
using System.Diagnostics.CodeAnalysis;

namespace Snowflake.SnowConvert.EtlToDbt.Utils;

/// <summary>
/// Informatica PowerCenter type-based default values for workflow variables.
/// </summary>
public static class InfPcVariableTypeDefaults
{
    public const string DateTimeDataType = "date/time";
    public const string BigintDataType = "bigint";

    /// <summary>
    /// "Integer" and "INTEGER" both yield "0"; string-like types map to the empty string, which
    /// still counts as found, so TryGetTypeDefault returns true with an empty value.
    /// </summary>
    private static readonly Dictionary<string, string> DefaultValuesByType = new(StringComparer.OrdinalIgnoreCase)
    {
        { "date/time", "01/01/1753" },
        { "decimal", "0" },
        { "double", "0" },
        { "integer", "0" },
        { "nstring", string.Empty },
        { "ntext", string.Empty },
        { "real", "0" },
        { "small integer", "0" },
        { "string", string.Empty },
        { "text", string.Empty }
    };

    public static bool TryGetTypeDefault(string? dataType, [NotNullWhen(true)] out string? value)
    {
        // A null dataType has no default and returns false.
        if (dataType is null)
        {
            value = null;
            return false;
        }

        return DefaultValuesByType.TryGetValue(dataType, out value);
    }
}
