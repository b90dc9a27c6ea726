/*
 * Counts tables by bracketing each CREATE TABLE node. Before its children are visited, the shared
 * context enters table mode with empty element flags. Afterwards the context leaves table mode and
 * adds this table's counts through SourceCalculator.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Common.PreConversionAssessment;

namespace Miberia.Snow.TSqlToSnow;

/// <summary>Counts the tables defined in a script.</summary>
[Export("PreConversionAssessmentContract ", typeof(IExtensibleAstDelegate))]
public class TSqlCreateTableVisitor : BaseAssessmentVisitor<SqlCreateTable, TSqlPreConversionAssessmentContext>
{
    protected override void BeforeChildren(SqlCreateTable node, TSqlPreConversionAssessmentContext ctx)
    {
        ctx.IsTable = true;
        // Flags left from a previous table would otherwise carry into this table's counts.
        ctx.TableElementFlags.Clear();
        base.BeforeChildren(node, ctx);
    }

    protected override void AfterChildren(SqlCreateTable node, TSqlPreConversionAssessmentContext ctx)
    {
        // Table mode ends here, so later nodes outside this table are not treated as part of it.
        // The counts then use the flags gathered from the children.
        ctx.IsTable = false;
        ctx.IncrementTableCounts(SourceCalculator);
        base.AfterChildren(node, ctx);
    }
}
