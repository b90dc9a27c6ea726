using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Common;
using Miberia.Transact.Sql.Ast;
using Miberia.AnsiSql.AST;
using Operator = Miberia.Transact.Sql.Ast.Operator;
using System.ComponentModel.Composition;

namespace Miberia.Snow.TSqlToSnow.PreProcessRules;

[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
/// <summary>
/// Tracks variable assignments during SELECT list processing.
/// </summary>
public class TSqlVariableAssignmentPreprocess
    : BaseSearchAstDelegate<SqlExpr, TSqlPreProcessContext>
{
    /// <summary>
    /// Records variable assignment expressions.
    /// </summary>
    protected override void EnterNodeLogic(SqlExpr node, TSqlPreProcessContext ctx)
    {
        // The flag is a single boolean, not a depth count, so exiting a nested assignment clears
        // it for the enclosing one as well.
        if (TSqlDecorations.IsVariableAssignment(node, ctx.ItemInstance))
        {
            // Mark that we're now inside an assignment
            ctx.IsCurrentAssignment = true;
        }

        // Detect self-assignment: compound assignment (SET @x += expr) references the
        // variable being assigned on the right-hand side.
        if (node is TSqlLocalVariableAssignExpression { Operator: { Kind: not Operator.Assignment } })
        {
            // This flag is only ever set here and never cleared by this class.
            ctx.HasSelfAssignment = true;
        }

        base.EnterNodeLogic(node, ctx);
    }

    /// <summary>
    /// Mirrors EnterNodeLogic so the flag covers only the subtree of the assignment.
    /// </summary>
    protected override void ExitNode(SqlExpr node, TSqlPreProcessContext ctx)
    {
        if (TSqlDecorations.IsVariableAssignment(node, ctx.ItemInstance))
        {
            // Mark that we've exited the assignment
            ctx.IsCurrentAssignment = false;
        }

        base.ExitNode(node, ctx);
    }
}
