/*
 * Rewrites a SELECT whose INTO clause names a record classified as a resultset into an assignment
 * built by PgRecordResultsetExpand. IsApplicable and NewNode both call TryGetAsResultsetTarget, so
 * one classification decides whether the node is picked and which target name is used. NewNode
 * runs the check again to get the name and returns the statement unchanged if no name is found.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using System.ComponentModel.Composition;
using System.Linq;

namespace Miberia.Snow.PgToSnow;

/// <summary>
/// Converts `SELECT expr INTO record` when `record` is classified AsResultset,
/// turning it into an assignment of the selected values to the record.
/// </summary>
[Export("GP->Snow", typeof(IExtensibleAstDelegate))]
[Export("Nz->Snow", typeof(IExtensibleAstDelegate))]
[Export("Pg->Snow", typeof(IExtensibleAstDelegate))]
[Export("RS->Snow", typeof(IExtensibleAstDelegate))]
public class PgRecordSelectIntoResultsetReplacer : SingleReplaceAstDelegate<SqlSelect, ISqlStatement, PgToSnowContext>
{
    public override PriorityLevel SCPriority => PriorityLevel.Medium;

    protected override bool IsApplicable(SqlSelect node, PgToSnowContext context)
        => TryGetAsResultsetTarget(node, context, out _);

    protected override ISqlStatement NewNode(SqlSelect node, PgToSnowContext ctx)
    {
        // Repeats the applicability test to obtain the target name; on failure the original SELECT
        // is returned as the replacement, so nothing changes.
        if (!TryGetAsResultsetTarget(node, ctx, out var targetName) || targetName == null)
        {
            return node;
        }

        return PgRecordResultsetExpand.CreateSelectIntoAssignment(targetName, node, ctx);
    }

    private static bool TryGetAsResultsetTarget(SqlSelect node, PgToSnowContext context, out string targetName)
    {
        targetName = null;
        if (!node.TryGetIntoClause(out var intoClause) || !intoClause.HasOneTarget())
        {
            return false;
        }

        // If the current INTO clause is not a resultset, the context's OriginalNode is consulted:
        // when it is a SELECT with one INTO target classified AsResultset, that clause is used
        // instead.
        if (PgRecordUsageClassifier.ClassificationOf(intoClause, context) != PgRecordUsageKind.AsResultset
            && context.OriginalNode is SqlSelect originalSelect
            && originalSelect.TryGetIntoClause(out var originalIntoClause)
            && originalIntoClause.HasOneTarget()
            && PgRecordUsageClassifier.ClassificationOf(originalIntoClause, context) == PgRecordUsageKind.AsResultset)
        {
            intoClause = originalIntoClause;
        }

        // After the fallback, the chosen clause must itself classify as AsResultset, or the SELECT
        // is left alone.
        if (PgRecordUsageClassifier.ClassificationOf(intoClause, context) != PgRecordUsageKind.AsResultset)
        {
            return false;
        }

        // Takes the first non-empty simple name among all name occurrences in the INTO arguments;
        // e.g. if the occurrences give '' and 'rec', the target is 'rec'.
        var name = intoClause.Arguments
            .SelectMany(PgRecordUsageClassifier.NameOccurrencesIn)
            .Select(PgRecordUsageClassifier.SimpleNameOf)
            .FirstOrDefault(name => !string.IsNullOrEmpty(name));
        // Without a usable name there is nothing to assign to, so the node is reported as not
        // applicable.
        if (string.IsNullOrEmpty(name))
        {
            return false;
        }

        targetName = name;
        return true;
    }
}
