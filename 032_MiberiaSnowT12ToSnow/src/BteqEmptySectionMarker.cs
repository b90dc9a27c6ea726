using System.Collections.Generic;
using System.Linq;
using Miberia.AnsiSql.AST;
using Miberia.T12Data.Script.Ast;

namespace Miberia.Snow.T12ToSnow;

/// <summary>
/// Marks the last OUTPUT-setting statement in an "empty" section - one with no SQL DML before
/// the next label - so that nothing is emitted for that section.
/// </summary>
public static class BteqEmptySectionMarker
{
    /// <summary>
    /// Reads the preceding section (the statements of the last label in <paramref name="labels"/>;
    /// when there are no labels, every accumulated statement). When that section contains no SQL
    /// DML, marks its last OUTPUT-setting statement as ending an empty section.
    /// </summary>
    /// <param name="statsBeforeLabels">The statements accumulated since the previous label.</param>
    /// <param name="labels">The label cluster immediately following the accumulated statements.</param>
    /// <param name="ctx">The transformation context (used to read the output setting name).</param>
    public static void Mark(
        IEnumerable<ITdsScriptStatement> statsBeforeLabels,
        IEnumerable<LabelValue> labels,
        T12ScriptsToSnowTransformerContext ctx)
    {
        // Read the section the label cluster closes.
        // Fall back to the accumulated statements when there is no label cluster so an empty
        // last section still gets marked.
        var statsForSection = labels.LastOrDefault()?.LabelStats ?? statsBeforeLabels;
        // The section is materialized once because it is scanned twice below.
        var stats = statsForSection.ToList();

        // Any wrapped top-level SQL statement makes the section non-empty, so nothing gets marked.
        if (stats.Any(stat => (stat as TdsStatementSColon)?.Statement is ISqlTopLevelStatement))
        {
            return;
        }

        // Find the last wrapped statement that carries an output setting.
        var lastExportStatement = stats
            .OfType<TdsStatementSColon>()
            .LastOrDefault(stat => TdsBteqExportCleanupTransformer.GetOutputSettingName(stat, ctx.ItemInstance) != null);

        // A section with no output setting has nothing to mark.
        if (lastExportStatement is null)
        {
            return;
        }

        // Only the last output-setting statement is marked; earlier ones in the same section stay
        // unchanged.
        TdDecorations.MarkBteqOutputSettingEndsEmptySection(lastExportStatement, ctx.ItemInstance);
    }
}
