/*
 * Rewrites each Pg local variable declaration for the Pg, GP and Nz conversions to Snow. NewNode
 * copies the declaration with an assignment expression rebuilt by GetLocalVariableAssignExpr. When
 * the original declaration has a collate clause, it attaches the PgConstantOption issue to the
 * copy.
 */
using Miberia.AnsiSql.AST;
using Miberia.Pg.Sql.Ast;
using Miberia.Pg.SymbolTable;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.SnowFlake.Sql.Ast;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using System.ComponentModel.Composition;

namespace Miberia.Snow.PgToSnow;

[Export("Pg->Snow", typeof(IExtensibleAstDelegate))]
[Export("GP->Snow", typeof(IExtensibleAstDelegate))]
[Export("Nz->Snow", typeof(IExtensibleAstDelegate))]
public class PgDeclarationItemReplacer : SingleReplaceAstDelegate<PgLocalVariableDeclare, PgLocalVariableDeclare, PgToSnowContext>
{
    protected override PgLocalVariableDeclare NewNode(PgLocalVariableDeclare node, PgToSnowContext ctx)
    {
        var result = node.Copy(
            assignExpression: (Option<SqlLocalVariableAssignExpression>)GetLocalVariableAssignExpr((SqlLocalVariableAssignExpression)node.AssignExpression),
            trackerTokenSource: ctx
        );
        // The check reads the original node, but the issue goes on the copy, so it appears on the
        // emitted declaration.
        if (IsPendingFunctionalEquivalence(node))
        {
            this.EwiProcessor.AddEwiDecoration(result, ctx, IssueName.PgConstantOption, CommentPos.Right, node.GetFriendlyName());
        }
        return result;
    }

    private SqlLocalVariableAssignExpression? GetLocalVariableAssignExpr(SqlLocalVariableAssignExpression? expr)
    {
        // Only an equals-sign assignment whose operator kind is Equal is rebuilt. A null
        // expression or any other assignment form is returned as it came in.
        if (expr?.Assignment is SqlAssignEqual assignEqual && assignEqual.Assign.Kind == Miberia.AnsiSql.AST.Operator.Equal)
        {
            // Builds a new equals assignment with the Snow-side operator and reuses the original
            // value node.
            return Sql.LocalVariableAssignExpression(Sql.AssignEqual(Sql.AssignOperator(AssignOperators.Equal)), expr?.Value);
        }

        return expr;
    }

    /// <summary>
    /// Returns true if the declaration has a collate clause
    /// </summary>
    /// <param name="node"></param>
    /// <returns></returns>
    private bool IsPendingFunctionalEquivalence(PgLocalVariableDeclare node)
    {
        return node.Collate.HasValue;
    }
}
