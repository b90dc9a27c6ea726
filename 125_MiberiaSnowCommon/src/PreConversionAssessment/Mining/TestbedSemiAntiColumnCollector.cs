using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Assessment;
using Miberia.Snow.Assessment.Testbed;

namespace Miberia.Snow.Common.PreConversionAssessment.Mining;

/// <summary>
/// Restricts a SEMI/ANTI column set to the inner table's own columns. A conjunct is taken
/// for the inner only when exactly one side resolves to a column of the inner table, so the
/// column on that side is the inner's and those on the other — qualified by the outer alias
/// or unqualified — are the outer's. A conjunct with no column on either side is a filter; a
/// conjunct relating two inner columns is inner-internal; neither adds anything.
/// </summary>
[Export("PreConversionAssessmentContract ", typeof(IExtensibleAstDelegate))]
[method: ImportingConstructor]
public class TestbedSemiAntiColumnCollector(
    ITestbedMiningStore store,
    IMigrationDataService migrationDataService)
    : TestbedMiningCollectorBase<SqlComparisonOperation>(store, migrationDataService)
{
    protected sealed override void EnterNodeLogic(SqlComparisonOperation node, PreConversionAssessmentContext ctx)
    {
        var frame = ctx.CurrentSemiAntiFrame;
        // Columns are taken only from WHERE conjuncts of a frame that asked for column capture and
        // already knows its inner table; set-difference frames never capture columns.
        if (frame is not { InScope: true, CaptureColumns: true } || !ctx.InsideWhere || string.IsNullOrEmpty(frame.InnerTable))
        {
            return;
        }

        var left = Resolve(node.Left, ctx);
        var right = Resolve(node.Right, ctx);
        // Either side being anything other than a resolvable column (a literal, an expression)
        // makes the conjunct a filter, which adds nothing.
        if (left is null || right is null)
        {
            return;
        }

        var leftInInner = IsInner(left, frame.InnerTable!);
        var rightInInner = IsInner(right, frame.InnerTable!);
        // Exactly one side must be inner: both inner is inner-internal, neither inner has no inner
        // column to record.
        if (leftInInner && !rightInInner && !string.IsNullOrEmpty(left.Name))
        {
            frame.Columns.Add(left.Name!);
        }
        else if (rightInInner && !leftInInner && !string.IsNullOrEmpty(right.Name))
        {
            frame.Columns.Add(right.Name!);
        }
    }

    private static IColumnSymbol? Resolve(SqlExpr operand, PreConversionAssessmentContext ctx)
    {
        return operand is ISqlName name ? MiningResolution.ResolveColumn(name, ctx.SymbolResolver) : null;
    }

    /// <summary>True when the column's declaring table is the semi/anti's inner one.</summary>
    private static bool IsInner(IColumnSymbol column, string innerTable)
    {
        // Only the bare object name is compared, ignoring case, so a schema-qualified reference
        // still matches.
        return string.Equals(MiningResolution.GetDeclaringTableName(column), innerTable, StringComparison.OrdinalIgnoreCase);
    }
}
