using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace Snowflake.SnowConvert.Jobs.Orchestrators.CodeDeployment.DynamicSql;

/// <summary>
/// Reads compile errors of dynamic statements that report an object as missing, where the
/// object is one the deployment creates elsewhere.
/// </summary>
internal static partial class DynamicSqlCompileErrors
{
    /// <summary>
    /// Captures the quoted name in messages like 'DB.SCH.T' does not exist; names containing a
    /// quote are not matched.
    /// </summary>
    [GeneratedRegex(@"'(?<name>[^']+)' does not exist", RegexOptions.IgnoreCase)]
    private static partial Regex MissingObject();

    /// <summary>
    /// The deployment-created object a compile error reports missing, or null. The last part
    /// of a qualified name is compared, ignoring case.
    /// </summary>
    public static string? MissingObjectCreatedAtRunTime(string error, IReadOnlySet<string> createdObjects)
    {
        // Every match is tried in order, and the first one that names a created object wins.
        foreach (Match match in MissingObject().Matches(error))
        {
            var parts = match.Groups["name"].Value.Split('.');
            // Only the last dotted part is compared, with surrounding double quotes removed;
            // "DB"."SCH"."T" yields T.
            var name = parts[^1].Trim('"');
            var created = createdObjects.FirstOrDefault(c => string.Equals(c, name, StringComparison.OrdinalIgnoreCase));
            if (created is not null)
            {
                // Returns the set's own spelling, not the spelling from the error text.
                return created;
            }
        }
        return null;
    }
}
