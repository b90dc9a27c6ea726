/*
 * Recognizes comparisons decorated as redundant system catalog filters and marks their original
 * node as migrated without changing the tree. IsApplicable relies on the decoration check against
 * the current item instance, and NewNode returns the same node after recording the assessment
 * status.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using DecorationsClass = Miberia.Snow.Common.Decorations;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode;
using Miberia.Assessment.AssessmentMode.Model;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.SystemTables;

[Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlRedundantSystemCatalogFilterReplacer
    : TSqlSingleReplaceAstDelegate<SqlComparisonOperation, SqlExpr, TSqlToSnowContext>
{
    public override PriorityLevel SCPriority => PriorityLevel.Lowest;

    protected override object SelectionKey => AnyKey;

    protected override bool IsApplicable(SqlComparisonOperation node, TSqlToSnowContext ctx)
        => TSqlDecorations.IsRedundantSystemCatalogFilter(node, ctx.ItemInstance);

    protected override SqlExpr NewNode(SqlComparisonOperation node, TSqlToSnowContext ctx)
    {
        // The node is returned as is, so only the assessment status changes here.
        ctx.OriginalNode.MarkTransformation(ctx,
            AssessmentStatus.Migrated, false, true, null);
        return node;
    }

    protected override void BeforeChildren(SqlComparisonOperation node, TSqlToSnowContext ctx)
    {
        // Children stay visitable, so nested nodes can still be handled.
        ctx.Visitor.SkipChildren(false);
    }
}
