/*
 * Converts a SELECT ... INTO in a procedure into JavaScript that runs the query and assigns its
 * columns to variables. It registers the INTO helper and collects a binding for each INTO target
 * that is a bound variable. Only then does it run the Snow transform on the statement. If the
 * result is still a SELECT, it is emitted through the shared SELECT INTO utility. The collected
 * bindings are then passed on to be filled from the result.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Transform;
using Zenletia.Common.Tools.Composition;
using System.ComponentModel.Composition;
using Miberia.Snow.Common;
using Zenletia.JavaScript.AST;
using Miberia.T12Data.Script.Ast;
using Miberia.AnsiSql.AST;
using System.Collections.Generic;

namespace Miberia.Snow.T12ToSnow;

[Export("T12->Javascript", typeof(IExtensibleAstDelegate))]
public class TdSelectIntoTransformer : TdBaseTransformAstDelegate<SqlSelect, T12ToJsTransformerContext>
{
    public override PriorityLevel SCPriority => PriorityLevel.VeryHigh;

    /// <summary>
    /// Only SELECTs without parse errors and with an INTO clause, so the clause read in Transform
    /// is never null.
    /// </summary>
    protected override bool IsApplicable(SqlSelect delegator, T12ToJsTransformerContext context) =>
        !delegator.IsError && delegator.SelectBody.IntoClause is not null;

    protected override void Transform(SqlSelect node, IBuilderSlot target, T12ToJsTransformerContext ctx)
    {
        IAst nodeToTransform = node;
        ctx.HelpersManager.AddHelperAdderMethod<ToJsContext>("INTO", TdToJsTransformationUtilities.Instance.CreateInto);

        SqlInto? into = node.SelectBody.IntoClause;
        // Bindings are collected and marked before the Snow transform below, which works on the
        // same node.
        var bindings = GetSelectIntoBindings(into, ctx.ItemInstance);

        TdToSnowTransformationUtilities.ApplyTransformToSnow(ref nodeToTransform, ctx, out T12EmbeddedStatementContext transformCtx);
        // If the transform returns anything other than a SELECT, nothing is emitted.
        if  (nodeToTransform is SqlSelect sqlSelectNoIntoClause)
        {
            TdToSnowTransformationUtilities.TransformSelectInto(sqlSelectNoIntoClause, target, transformCtx, EwiProcessor);
            SelectIntoTransformer.Instance.TransformToInto(target, bindings, ctx);
        }
    }

    private List<JSExpr> GetSelectIntoBindings(SqlInto into, IDecorable itemInstance)
    {
        var resultBindings = new List<JSExpr>();
        foreach (SqlArgumentBase sqlArgument in into.Arguments)
        {
            if (sqlArgument is SqlArgument sqlArg)
            {
                string? varName = GetIntoVariableName(sqlArg.Expr);
                // Only bound variables with a non-empty name give a binding, so the list can be
                // shorter than the INTO list; with INTO :a, 5 only a is kept.
                if (TdBindingManager.Instance.IsBinding(sqlArg.Expr, itemInstance) &&! string.IsNullOrEmpty(varName))
                {
                    JSExpr parameterBinding = BindingTransformer.Instance.CreateBinding(varName!);

                    resultBindings.Add(parameterBinding);
                    // The binding manager is told to ignore the single-access binding of this
                    // expression once it is captured here.
                    TdBindingManager.Instance.IgnoreSingleAccessBinding(sqlArg.Expr, itemInstance);
                }
            }
        }

        return resultBindings;
    }

    private string? GetIntoVariableName(SqlExpr argumentExpr)
    {
        // A host parameter is resolved through its identifier, so :v and v give the same name;
        // other expressions give null.
        return argumentExpr switch
        {
            SqlSingleNameExpr sqlSingleNameExpr => sqlSingleNameExpr.Name.Text,
            SqlHostParameterName sqlHostParameter => GetIntoVariableName(sqlHostParameter.Identifier),
            _ => null
        };
    }
}
