using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Transact.Sql.Ast;
using static Miberia.Snow.Common.BaseReplaceAstDelegate<Miberia.AnsiSql.AST.SqlFunctionExpr, Miberia.AnsiSql.AST.SqlExpr, Miberia.Snow.TSqlToSnow.TSqlToSnowContext>;

namespace Miberia.Snow.TSqlToSnow;

/// <summary>
/// Translates <c>hierarchyid::GetRoot()</c> to the root path literal <c>'/'</c>.
/// A call that is the receiver of a method navigation which cannot be translated keeps the
/// <see cref="TSqlScopeResolutionNotTransformedReplacer"/> CommentOut so the gap stays visible.
/// </summary>
[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlGetRootHierarchyIdReplacer
    : TSqlSingleReplaceAstDelegate<SqlFunctionExpr, SqlExpr, TSqlToSnowContext>
{
    /// <summary>
    /// High priority lets this run before lower-priority replacers, so a translatable GetRoot call
    /// is replaced before the scope resolution around it can be commented out.
    /// </summary>
    public override PriorityLevel SCPriority => PriorityLevel.High;

    protected override object[] GetSelectionKeys() => ["GETROOT", "[GETROOT]"];

    protected override bool IsApplicable(SqlFunctionExpr node, TSqlToSnowContext context)
    {
        // Only a call whose nearest enclosing scope resolution has a name on its left (as in
        // hierarchyid::GetRoot) is considered; any other shape is left to other replacers.
        if (
            context.GetParents().FirstOfType<TSqlScopeResolution>(context) is not TSqlBinaryOperation
            { Left: ISqlName scopeName }
        )
        {
            return false;
        }

        // GetRoot takes no arguments, so a call with any argument is not this method and stays
        // untouched.
        if (node.ArgumentList.Arguments.Any())
        {
            return false;
        }

        return TSqlHierarchyMethods.IsHierarchyIdScopeName(scopeName)
            && EnclosingUseAcceptsPathValue(node, context);
    }

    protected override SqlExpr NewNode(SqlFunctionExpr node, TSqlToSnowContext ctx) =>
        Sql.LiteralExpr(Sql.Literal("/"));

    /// <summary>
    /// Walks up the parents of the call and rejects it when it is the receiver of a method
    /// navigation (<c>::GetRoot().GetAncestor(r)</c>) whose method is not translated or whose
    /// receiver is not a hierarchy value, or when more than one such navigation is chained.
    /// Any other enclosing use is accepted.
    /// </summary>
    private static bool EnclosingUseAcceptsPathValue(
        SqlFunctionExpr node,
        TSqlToSnowContext context
    )
    {
        // Counts translated navigations that use this call as their receiver; a second one in the
        // chain rejects the call.
        ushort receiverNavigationCount = 0;
        Zenletia.Common.AST.IAst previousAncestor = node;
        foreach (var ancestor in context.GetParents())
        {
            // A parent counts only when this call, or the parent just below it on the path, is
            // exactly its receiver. A call that merely appears inside an argument is not a
            // navigation on it.
            if (
                ancestor is SqlDirectInvocation { ValueExpressionPrimary: { } receiver } invocation
                && ReferenceEquals(receiver, previousAncestor)
            )
            {
                switch (receiverNavigationCount)
                {
                    case 0 when TSqlHierarchyMethods.IsTranslated(invocation)
                        && TSqlHierarchyMethods.ReceiverIsHierarchyValue(
                            invocation.ValueExpressionPrimary,
                            context
                        ):
                        receiverNavigationCount++;
                        break;
                    default:
                        return false;
                }
            }

            // Tracks the child on the path so the next parent can be checked for having it as its
            // receiver.
            previousAncestor = ancestor;
        }

        return true;
    }
}
