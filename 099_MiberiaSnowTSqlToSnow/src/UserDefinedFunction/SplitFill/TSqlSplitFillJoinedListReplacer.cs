/*
 * Replaces, in the TSql->Snow pass, a subquery that the context's split-fill scope says reads its
 * aggregate with the expression that scope's JoinedList builds for it.
 */
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Zenletia.Common.Tools.Composition;
using IExtensibleAstDelegate = Zenletia.Common.Tools.Composition.IExtensibleAstDelegate;

namespace Miberia.Snow.TSqlToSnow.UserDefinedFunction.SplitFill;

[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlSplitFillJoinedListReplacer
    : TSqlSingleReplaceAstDelegate<SqlSubQuery, SqlExpr, TSqlEmbeddedInFunctionContext>
{
    public override PriorityLevel SCPriority => PriorityLevel.Level1;

    /// <summary>
    /// A missing scope gives null rather than true, so the delegate does not apply.
    /// </summary>
    protected override bool IsApplicable(SqlSubQuery node, TSqlEmbeddedInFunctionContext context)
        => context.SplitFillScope?.ReadsAggregate(node) == true;

    protected override void EnterNode(SqlSubQuery node, TSqlEmbeddedInFunctionContext ctx)
        => ctx.Visitor.SkipChildren();

    /// <summary>
    /// The context's original node is passed when it is a subquery, else the visited one; a null
    /// result keeps the node unchanged.
    /// </summary>
    protected override SqlExpr NewNode(SqlSubQuery node, TSqlEmbeddedInFunctionContext ctx)
        => ctx.SplitFillScope?.JoinedList(ctx.OriginalNode as SqlSubQuery ?? node) ?? node;
}
