using System;
using System.Collections.Generic;
using System.Linq;
using Snowflake.SnowConvert.CodeUnitRegistry;

namespace Snowflake.SnowConvert.Assessment.Services.ConversionIssues;

/// <summary>
/// Decides which code units are in scope for the EWI rule. A <b>Procedure</b> unit is selected
/// when it trips any <c>SSC-EWI-*</c> issue on its own <see cref="CodeUnit.Issues"/> or on any
/// inner Part's <c>Issues</c>. Any other unit is selected when it trips an <c>SSC-EWI-*</c>
/// issue on its own <c>Issues</c>, unless its source or converted path has an <c>_etl</c>
/// segment.
/// </summary>
public static class EwiSelector
{
    /// <summary>
    /// The parsing issue code. Use code-set membership, not equality with this constant, to
    /// test what counts as an EWI.
    /// </summary>
    public const string ParsingIssueCode = "SSC-EWI-0001";

    /// <summary>True when <paramref name="code"/> is an EWI family code. Delegates to the
    /// single shared predicate.</summary>
    public static bool IsEwiCode(string? code) => Jobs.Services.CodeSync.ActiveResolveMarkers.IsEwiCode(code);

    /// <summary>True when <paramref name="unit"/> tripped at least one <c>SSC-EWI-*</c> issue.</summary>
    public static bool IsInScope(CodeUnit unit)
    {
        ArgumentNullException.ThrowIfNull(unit);
        if (unit.Kind == CodeUnitKind.Procedure)
        {
            // Part issues count only for procedures, and a null part or null Parts list simply
            // adds nothing.
            return HasEwi(unit.Issues) || (unit.Parts?.Any(part => HasEwi(part?.Issues)) ?? false);
        }
        // The ETL exclusion does not apply to procedures, since they return before this check.
        if (HasEtlSegment(unit.Files?.Source?.Path) || HasEtlSegment(unit.Files?.Converted?.Path))
            return false;
        return HasEwi(unit.Issues);
    }

    private static bool HasEwi(IEnumerable<Issue>? issues) =>
        issues?.Any(issue => IsEwiCode(issue.Code)) ?? false;

    private static bool HasEtlSegment(string? path)
    {
        if (string.IsNullOrEmpty(path)) return false;
        // Both separators are split on, so Windows and POSIX paths are handled alike; "_etl" must
        // be a whole segment, not a substring.
        foreach (string segment in path.Split('/', '\\'))
        {
            if (string.Equals(segment, "_etl", StringComparison.OrdinalIgnoreCase))
                return true;
        }
        return false;
    }
}
