using System.Text.RegularExpressions;
using Miberia.Snow.Issues;
using Snowflake.SnowConvert.EtlToDbt.Services.SqlProcessing;

namespace Snowflake.SnowConvert.EtlToDbt.InfPowerCenter;

/// <summary>
/// Detects Lookup "Lookup Sql Override" conditions that should be reported as issues
/// rather than emitted as embedded SQL fragments. Two conditions are checked:
/// unresolved $$VAR tokens and unparseable SQL.
/// </summary>
internal static class InfPcLookupOverrideIssueDetector
{
    private static readonly Regex MappingVariableTokenRegex = new Regex(@"\$\$(\w+)", RegexOptions.Compiled);

    /// <summary>
    /// Returns true when <paramref name="tableOverride"/> references a $$ variable whose
    /// name cannot be found in <paramref name="variableDefaults"/>.
    /// </summary>
    internal static bool TryFindUnresolvedVariable(
        string? tableOverride,
        System.Collections.Generic.IReadOnlyDictionary<string, string> variableDefaults,
        out string unresolvedVariable)
    {
        unresolvedVariable = string.Empty;

        // Blank or null SQL has no variables, so it is never reported.
        if (string.IsNullOrWhiteSpace(tableOverride))
        {
            return false;
        }

        // Returns the first unresolved token only, with its $$ prefix; "$$A $$B" with only A
        // defined yields "$$B".
        foreach (Match match in MappingVariableTokenRegex.Matches(tableOverride))
        {
            // Lookup is by name without the $$ prefix, using the dictionary's own key comparer.
            if (!variableDefaults.ContainsKey(match.Groups[1].Value))
            {
                unresolvedVariable = match.Value;
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Returns true when <paramref name="sqlOverride"/> cannot be parsed by
    /// <paramref name="canParse"/>. Substitutes $$VAR tokens before parsing
    /// so unresolved variables do not mask real syntax errors.
    /// </summary>
    internal static bool IsUnparseable(string? sqlOverride, Func<string, bool> canParse)
    {
        // Blank override SQL is not treated as a parse failure.
        if (string.IsNullOrWhiteSpace(sqlOverride))
        {
            return false;
        }

        // Without substitution, every $$ token would fail parsing and hide whether the rest of the
        // SQL is valid.
        string substituted = SqlPlaceholderUtils.SubstituteVariableTokens(sqlOverride).Sql;

        return !canParse(substituted);
    }

    /// <summary>
    /// Returns a probe that converts <paramref name="sql"/> using
    /// <see cref="IEtlSqlProcessor.TransformOutputOnlySqlQuery"/> and returns <c>true</c>
    /// when no parsing error diagnostic was produced.
    /// </summary>
    internal static Func<string, bool> ParsesCleanlyProbe(IEtlSqlProcessor sqlProcessor, string fileName)
    {
        return (string sql) =>
        {
            try
            {
                // Only ParsingError diagnostics fail the probe; other diagnostics still count as
                // parseable.
                var diagnostics = sqlProcessor.TransformOutputOnlySqlQuery(sql, fileName).Item2;
                foreach (var (issueName, _) in diagnostics)
                {
                    if (issueName == IssueName.ParsingError)
                    {
                        return false;
                    }
                }

                return true;
            }
            catch (Exception)
            {
                return false;
            }
        };
    }
}
