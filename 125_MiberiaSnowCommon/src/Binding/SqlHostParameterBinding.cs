/*
 * Handles host parameters at high priority in two steps. On entry, it tells the binding manager to
 * ignore the single-name form of the parameter. On visit, it marks the parameter itself as a
 * binding when it is a local variable or parameter, or when the ANSI type solver finds a type for
 * it.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;

namespace Miberia.Snow.Common.Binding;

[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
public class SqlHostParameterBinding : BaseSearchAstDelegate<SqlHostParameterName, PreProcessContext>
{
    public override PriorityLevel SCPriority { get; } = PriorityLevel.High;

    protected override void EnterNodeLogic(SqlHostParameterName node, PreProcessContext ctx)
    {
        var singleNameExpr = ctx.BindingManager.GetSingleNameExpression(node);
        if (singleNameExpr is not null)
        {
            ctx.BindingManager?.IgnoreSingleAccessBinding(singleNameExpr, ctx.ItemInstance);
        }

        base.EnterNodeLogic(node, ctx);
    }

    protected override void Visit(SqlHostParameterName node, PreProcessContext ctx)
    {
        if (ctx.BindingManager.IsLocalVariableOrParameter(node, ctx) ||
            AnsiTypeSolver.Instance.GetType(node) != null)
        {
            ctx.BindingManager.MarkAsBinding(node, ctx.ItemInstance);
        }

        base.Visit(node, ctx);
    }
}
