/*
 * Handles a call keyed by TD_NORMALIZE_MEET only when it is nested in a table function that
 * TdNormalizeMeetCall supports. The node itself is kept, and only the original call's migration
 * status is set to a transformation.
 */
using Miberia.AnsiSql.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Assessment;
using Miberia.Snow.Assessment.Decorations;
using Miberia.Snow.Common;
using Miberia.Snow.T12ToSnow.Utilities;
using Miberia.T12Data.Sql.Ast;
using System.ComponentModel.Composition;

namespace Miberia.Snow.T12ToSnow;

[Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
public class TdNormalizeMeetFunctionReplacer : TdSingleReplaceAstDelegate<SqlFunctionExpr, SqlFunctionExpr, T12ToSnowReplacerContext>
{
    public override PriorityLevel SCPriority => PriorityLevel.Medium;

    protected override object SelectionKey => "TD_NORMALIZE_MEET";

    protected override bool IsApplicable(SqlFunctionExpr node, T12ToSnowReplacerContext context)
    {
        if (!base.IsApplicable(node, context))
        {
            return false;
        }

        // The first TdTableFunction among the context's parents is used; without one the node is
        // not applicable.
        TdTableFunction? enclosingTvf = context.GetParents().FirstOfType<TdTableFunction>(context);
        return enclosingTvf is not null && TdNormalizeMeetCall.IsSupported(enclosingTvf, context);
    }

    protected override SqlFunctionExpr NewNode(SqlFunctionExpr node, T12ToSnowReplacerContext ctx)
    {
        if (ctx.OriginalNode is SqlFunctionExpr originalNode)
        {
            AssessmentDecorations.SetMigrationStatus(originalNode, ctx.ItemInstance, FunctionMigrationStatus.Transformation);
        }

        // Returning the same node leaves the call unchanged here.
        return node;
    }
}
