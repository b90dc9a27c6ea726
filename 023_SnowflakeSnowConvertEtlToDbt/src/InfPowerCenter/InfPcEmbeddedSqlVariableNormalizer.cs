using System.Text.RegularExpressions;
using Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.SqlHelpers;
using Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.Utilities;
using Snowflake.SnowConvert.EtlToDbt.Lineage;
using Snowflake.SnowConvert.EtlToDbt.Utils;
using Snowflake.SnowConvert.InfPc.AST;

namespace Snowflake.SnowConvert.EtlToDbt.InfPowerCenter;

/// <summary>
/// Inlines eligible PowerCenter mapping variables (literal static, non-expression) with their
/// declared defaults.
/// </summary>
public static class InfPcEmbeddedSqlVariableNormalizer
{
    /// <summary>
    /// Builds the deterministic defaults map for a mapping by walking declared mappingvariable
    /// segments and mapplet mappingvariable segments.
    /// Mapping declarations take precedence over mapplet declarations; among mapplets the first
    /// declaration wins and later declarations are ignored.
    /// </summary>
    public static Dictionary<string, string> BuildMappingVariableDefaults(
        InfPcMapping mapping,
        InfPcFolder folder,
        IEnumerable<InfPcFolder> allFolders)
    {
        // Keys compare case-insensitively, so $$Var and $$VAR resolve to the same default; a later
        // mapping declaration differing only in case overwrites the earlier one.
        var defaults = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        foreach (var variable in mapping.MappingVariables)
        {
            if (TryGetEligibleVariableDefault(variable, out var bareName, out var value))
            {
                defaults[bareName] = value;
            }
        }

        foreach (var mappletInstance in mapping.Instances.Where(InfPcAstUtilities.IsMapplet))
        {
            var mappletName = mappletInstance.TransformationName.Value?.Value.AsString()?.Trim();
            // A mapplet instance without a transformation name cannot be resolved, so it
            // contributes no defaults.
            if (string.IsNullOrEmpty(mappletName)) continue;

            var (mapplet, _) = InfPcAstUtilities.FindMappletByName(allFolders, folder, mappletName);
            if (mapplet is null) continue;

            foreach (var variable in mapplet.MappingVariables)
            {
                if (TryGetEligibleVariableDefault(variable, out var bareName, out var value))
                {
                    // Mapping declarations were written first with plain assignment, so TryAdd
                    // keeps them over mapplet ones, and among mapplets the earliest instance in
                    // mapping order wins.
                    defaults.TryAdd(bareName, value); // first declaration wins
                }
            }
        }

        return defaults;
    }

    /// <summary>
    /// Replaces $$VAR tokens in the fragment with eligible literal-static defaults from the map.
    /// Tokens not present in the map are left untouched (e.g., unknown variables or expression
    /// variables). Returns the fragment unchanged when no substitution applies.
    /// </summary>
    public static EmbeddedSqlFragment Substitute(
        EmbeddedSqlFragment fragment,
        IReadOnlyDictionary<string, string> mappingVariableDefaults)
    {
        if (mappingVariableDefaults.Count == 0 || string.IsNullOrEmpty(fragment.Sql))
            return fragment;

        var rewritten = InfPcSourceQualifierSqlHelper.MappingVariableTokenRegex.Replace(
            fragment.Sql,
            (Match match) =>
            {
                var bareName = match.Groups[1].Value;
                return mappingVariableDefaults.TryGetValue(bareName, out var default_)
                    ? default_
                    : match.Value;
            });

        // Returning the original instance when nothing changed lets callers detect a no-op by
        // reference and avoids allocating a new record.
        if (rewritten == fragment.Sql)
            return fragment;

        return fragment with { Sql = rewritten };
    }

    public static bool TryGetEligibleVariableDefault(
        InfPcMappingVariable variable,
        out string bareName,
        out string value)
    {
        bareName = string.Empty;
        value = string.Empty;

        var name = variable.Name.Value.AsString();
        if (string.IsNullOrEmpty(name)) return false;
        if (!variable.DefaultValue.HasValue) return false;
        // Variables marked as not user defined are skipped, as are expression variables below, so
        // their tokens stay in the SQL untouched.
        if (string.Equals(variable.UserDefined.Value?.Value.AsString(), "NO", StringComparison.OrdinalIgnoreCase))
            return false;
        if (string.Equals(variable.IsExpressionVariable.Value?.Value.AsString(), "YES", StringComparison.OrdinalIgnoreCase))
            return false;

        var trimmed = variable.DefaultValue.Value.Value.AsString()?.Trim();
        // An empty default is treated as no default, so the token is left in place rather than
        // replaced by nothing.
        if (string.IsNullOrEmpty(trimmed)) return false;

        // Keys are stored without the variable prefix because Substitute looks them up by the
        // regex's first capture group, not by the full token.
        bareName = InfPcNameUtilities.StripVariablePrefix(name);
        value = trimmed;
        return true;
    }
}
