using System.Reflection;
using System.Runtime.Serialization;
using System.Text.RegularExpressions;

namespace Snowflake.SnowConvert.Databases.Abstractions.Models;

/// <summary>
/// Normalizes CLI workflow status values that may include a parenthetical state
/// detail and maps them to named enum values using EnumMember attributes.
/// </summary>
internal static class WorkflowStatusParser
{
    /// <summary>
    /// Normalizes a CLI status string and maps it to the enum value whose
    /// EnumMember name matches. Returns the default value when nothing matches.
    /// </summary>
    internal static TEnum Parse<TEnum>(string status)
        where TEnum : struct, Enum
    {
        // Only the leading run of lowercase letters is kept, so "running (step 2)" becomes
        // "running". Input that starts with an uppercase letter matches nothing and is used
        // unchanged.
        var baseStatus = Regex.Match(status, "^[a-z]+").Value;
        var normalized = string.IsNullOrEmpty(baseStatus) ? status : baseStatus;

        // The CLI reports "assigning" as a status of its own, and it is treated here as pending.
        if (normalized == "assigning")
        {
            normalized = "pending";
        }

        foreach (var val in Enum.GetValues<TEnum>())
        {
            // The match is on the EnumMember value and is case-sensitive; members without that
            // attribute can never match.
            var name = typeof(TEnum).GetField(val.ToString())?.GetCustomAttribute<EnumMemberAttribute>()?.Value;
            if (name == normalized)
            {
                return val;
            }
        }

        // With no match the result is default(TEnum), the member whose value is zero, which
        // callers cannot tell apart from a real match on that member.
        return default;
    }
}
