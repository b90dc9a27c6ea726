/*
 * Removes a leading schema qualifier from a name, matching the schema case-insensitively, and
 * returns the name unchanged when either input is null or empty or when the prefix does not match.
 */
using System;

namespace Miberia.Snow.Constants;

public static class AppliedSchemaName
{
    public static string WithoutQualifier(string name, string schema)
    {
        if (string.IsNullOrEmpty(name) || string.IsNullOrEmpty(schema))
        {
            return name;
        }

        var prefix = schema + ".";
        // The length check keeps a name that is only the prefix from becoming empty; for example,
        // ("dbo.T", "DBO") gives "T", but ("dbo.", "dbo") stays "dbo.".
        if (name.StartsWith(prefix, StringComparison.OrdinalIgnoreCase) && name.Length > prefix.Length)
        {
            return name.Substring(prefix.Length);
        }

        return name;
    }
}
