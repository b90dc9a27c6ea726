using Snowflake.SnowConvert.Testbed.Generation;
using Snowflake.SnowConvert.Testbed.State;

namespace Snowflake.SnowConvert.Testbed.Spec.Enrichment;

/// <summary>
/// Decides whether a predicate-fill value can actually be materialised for the
/// column it would pin, mirroring the acceptance tests generation itself runs
/// on inbound branch coverage.
///
/// Fills are applied before generation, so a value that is valid SQL but
/// unplaceable here would pass merge and then be dropped silently at generate,
/// leaving the branch uncovered. Failing here, and saying why, is the point.
/// </summary>
internal static class PredicateFillValueValidator
{
    internal static bool TryValidate(
        TestbedTableState table,
        ColumnState column,
        string value,
        out string? error)
    {
        error = null;
        // The same "cannot hold a pinned value" question generation asks of
        // inbound branch coverage, against the same columns.
        if (!table.CanPinForeignKeyValue(column) &&
            table.IsGenerationProtected(column, out var reason))
        {
            error =
                $"column '{column.Name}' is {reason}; branch-coverage pins are dropped on such columns at " +
                "generate, so the fill would be accepted and then silently produce no coverage.";
            return false;
        }

        // The same classification generation uses decides parsing, so a value accepted here parses
        // the same way at generate.
        var kind = ColumnDemandBuilder.Classify(column);
        if (!kind.TryParse(value, out _))
        {
            error = $"value '{value}' does not parse as {kind} for column '{column.Name}' ({column.Type}).";
            return false;
        }

        // Closed-value columns — master FKs and effective enums — only hold a
        // value the domain declares; a fill outside it cannot be enacted.
        var effective = column.EffectiveEnum;
        // The enum match is ordinal and case-sensitive: "A" does not satisfy a domain holding "a".
        // An empty or null domain imposes no restriction.
        if (effective is { Count: > 0 } && !effective.Contains(value, StringComparer.Ordinal))
        {
            // The message names the domain declared when an explicit enum exists, otherwise the
            // closed literal set the effective enum came from.
            var domain = column.Enum is { Count: > 0 } ? "declared" : "closed literal";
            error = $"value '{value}' is outside the {domain} domain of '{column.Name}' " +
                    $"({string.Join(", ", effective)}).";
            return false;
        }

        return new ColumnFacetValidator().FitsDeclaredFacets(column, value, out error);
    }
}
