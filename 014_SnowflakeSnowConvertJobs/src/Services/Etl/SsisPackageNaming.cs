/*
 * Builds comparison keys from names. For each name it drops a `.dtsx` suffix, trims quotes,
 * brackets and spaces, and turns each non-word character into an underscore. It then lowercases
 * the result, collapses and trims underscores, and adds a prefix when the key starts with a digit.
 */
namespace Snowflake.SnowConvert.Jobs.Services.Etl;

using System;
using System.Linq;
using System.Text.RegularExpressions;
using Snowflake.SnowConvert.Jobs.Orchestrators.CodeDeployment;

/// <summary>
/// Normalizes package and task names into lower-case, identifier-safe keys.
/// </summary>
internal sealed class SsisPackageNaming
{
    private static readonly Regex InvalidIdentifierCharacters = new("[^\\w]", RegexOptions.Compiled);
    private static readonly Regex RepeatedUnderscores = new("_+", RegexOptions.Compiled);

    /// <summary>
    /// For example, `[My Pkg-2].dtsx` becomes `my_pkg_2`, and `3 Load` becomes `t_3_load`. A name
    /// with no word characters returns an empty string.
    /// </summary>
    public string Key(string name)
    {
        if (name.EndsWith(".dtsx", StringComparison.OrdinalIgnoreCase))
        {
            name = name[..^".dtsx".Length];
        }
        name = name.Trim('\'', '[', ']', '`', '"', ' ');
        name = InvalidIdentifierCharacters.Replace(name, "_").ToLowerInvariant();
        name = RepeatedUnderscores.Replace(name, "_").Trim('_');
        if (name.Length > 0 && char.IsDigit(name[0]))
        {
            name = "t_" + name;
        }
        return name;
    }

    public string TaskKey(string qualifiedName)
    {
        // Only the last identifier segment is used, so names with different qualifiers but the
        // same final part share a key.
        return Key(EtlDuplicateTaskGuard.IdentifierSegmentValues(qualifiedName).Last());
    }
}
