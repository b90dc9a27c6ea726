using Snowflake.SnowConvert.Testbed.Spec.Models;
using Snowflake.SnowConvert.Testbed.State;

namespace Snowflake.SnowConvert.Testbed.Spec;

/// <summary>
/// Derives single-column foreign keys from column-level
/// <see cref="ArtifactColumn.ForeignKey"/> declarations, dropping those without a referenced
/// table/column with a warning.
/// </summary>
internal static class ForeignKeyMerger
{
    /// <summary>
    /// Builds single-column foreign-key states from columns flagged with
    /// <see cref="ArtifactColumn.ForeignKey"/>, dropping flagged-but-unreferenced declarations
    /// with a warning.
    /// </summary>
    /// <param name="columns">The artifact columns to scan for foreign-key declarations.</param>
    /// <param name="warnings">Sink receiving a warning per dropped declaration.</param>
    /// <returns>The resolved single-column foreign keys.</returns>
    internal static IReadOnlyList<ForeignKeyState> Build(
        IReadOnlyList<ArtifactColumn> columns, IList<string> warnings)
    {
        var result = new List<ForeignKeyState>();
        foreach (var column in columns)
        {
            // Columns not flagged as foreign keys are ignored, even if they name a referenced
            // table or column.
            if (!column.ForeignKey) continue;
            // Both the table and the column must be given, because the reference is built as
            // "table.column"; a flag with only one of them is dropped.
            if (string.IsNullOrWhiteSpace(column.ForeignKeyReferencedTable) ||
                string.IsNullOrWhiteSpace(column.ForeignKeyReferencedColumn))
            {
                warnings.Add($"Column '{column.Name}' is flagged foreign_key but has no referenced " +
                             "table/column; dropped.");
                continue;
            }
            // A NOT NULL column always gets a null fraction of 0.0; a nullable column gets the
            // baseline, which depends on whether it has a default.
            result.Add(new ForeignKeyState
            {
                Column = column.Name,
                References = $"{column.ForeignKeyReferencedTable}.{column.ForeignKeyReferencedColumn}",
                NullFraction = column.Nullable
                    ? SpecDefaults.BaselineNullFraction(column.HasDefault) : 0.0
            });
        }
        return result;
    }
}
