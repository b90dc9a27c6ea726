/*
 * Replaces, in the TSql->Snow pass, an EXISTS predicate that the context's split-fill scope says
 * reads its members with the expression that scope's Members builds for it.
 */
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Zenletia.Common.Tools.Composition;
using IExtensibleAstDelegate = Zenletia.Common.Tools.Composition.IExtensibleAstDelegate;

namespace Miberia.Snow.TSqlToSnow.UserDefinedFunction.SplitFill;

[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlSplitFillMembershipReplacer
    : TSqlSingleReplaceAstDelegate<SqlExistsPredicate, SqlExpr, TSqlEmbeddedInFunctionContext>
{
    public override PriorityLevel SCPriority => PriorityLevel.Level1;

    protected override bool IsApplicable(SqlExistsPredicate node, TSqlEmbeddedInFunctionContext context)
        => context.SplitFillScope?.ReadsMembers(node) == true;

    /// <summary>
    /// The whole predicate is replaced, so its children are not visited.
    /// </summary>
    protected override void EnterNode(SqlExistsPredicate node, TSqlEmbeddedInFunctionContext ctx)
        => ctx.Visitor.SkipChildren();

    /// <summary>
    /// The original node is passed when it is an EXISTS predicate, else the visited one; without a
    /// scope or with a null result the node stays as it was.
    /// </summary>
    protected override SqlExpr NewNode(SqlExistsPredicate node, TSqlEmbeddedInFunctionContext ctx)
        => ctx.SplitFillScope?.Members((ctx.OriginalNode as SqlExistsPredicate) ?? node) ?? node;
}
