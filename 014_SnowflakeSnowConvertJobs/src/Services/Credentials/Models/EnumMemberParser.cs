using System.Reflection;
using System.Runtime.Serialization;

namespace Snowflake.SnowConvert.Jobs.Services.Credentials.Models;

/// <summary>
/// Utility for parsing enums that use EnumMemberAttribute for serialization.
/// Supports matching by EnumMemberAttribute value or enum name.
/// </summary>
public static class EnumMemberParser
{
    /// <summary>
    /// Tries to parse a string value to an enum type, considering EnumMemberAttribute values.
    /// </summary>
    /// <typeparam name="TEnum">The enum type to parse to</typeparam>
    /// <param name="value">The string value to parse (e.g., from TOML deserialization)</param>
    /// <param name="ignoreCase">Whether to ignore case when matching</param>
    /// <param name="result">The parsed enum value if successful</param>
    /// <returns>True if parsing succeeded, false otherwise</returns>
    public static bool TryParse<TEnum>(string value, bool ignoreCase, out TEnum result) where TEnum : struct, Enum
    {
        // Callers get default(TEnum) on every failure path.
        result = default(TEnum);

        // Null or whitespace never matches, even when an enum member's name would.
        if (string.IsNullOrWhiteSpace(value))
        {
            return false;
        }

        // Check each enum value for EnumMemberAttribute match
        var comparison = ignoreCase ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal;

        // EnumMember values are checked first, so an attribute value wins over a different member
        // whose name is the same text.
        foreach (TEnum enumValue in Enum.GetValues(typeof(TEnum)))
        {
            var memberInfo = typeof(TEnum).GetField(enumValue.ToString());
            var attributes = memberInfo?.GetCustomAttributes(typeof(EnumMemberAttribute), false);

            // Members without the attribute, or with a null Value, are left to the name fallback
            // below.
            if (attributes?.FirstOrDefault() is EnumMemberAttribute enumMemberAttr && enumMemberAttr.Value != null)
            {
                // Compare EnumMemberAttribute value (e.g., "standard")
                if (string.Equals(enumMemberAttr.Value, value, comparison))
                {
                    result = enumValue;
                    return true;
                }
            }
        }

        // Fallback: try parsing as direct enum value name (e.g., "Standard")
        if (Enum.TryParse(value, ignoreCase, out result))
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Gets the EnumMemberAttribute value for an enum value.
    /// </summary>
    /// <typeparam name="TEnum">The enum type</typeparam>
    /// <param name="enumValue">The enum value</param>
    /// <returns>The EnumMemberAttribute value, or the enum name if no attribute present</returns>
    public static string GetEnumMemberValue<TEnum>(this TEnum enumValue) where TEnum : struct, Enum
    {
        var memberInfo = typeof(TEnum).GetField(enumValue.ToString());
        var attributes = memberInfo?.GetCustomAttributes(typeof(EnumMemberAttribute), false);

        // With no attribute this yields the member name, e.g. "Standard", which TryParse also
        // accepts, so written values read back.
        return (attributes?.FirstOrDefault() as EnumMemberAttribute)?.Value ?? enumValue.ToString();
    }
}
