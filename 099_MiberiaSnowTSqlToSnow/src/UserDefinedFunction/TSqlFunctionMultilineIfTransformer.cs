/*
 * Handles an IF inside a function whose first statement is a BEGIN...END block and that has
 * exactly one variable name decorated on it, for both the Sy and TSql to Snow pipelines. The
 * context's IsInsideIf flag is set before children are visited and cleared afterwards. The rewrite
 * itself is handed to the imported multiline IF target manager after the IF is recorded as the CTE
 * name manager's current object.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.Transact.Sql.Ast;
using Miberia.Assessment.AssessmentMode.Interfaces;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.Utils;

namespace Miberia.Snow.TSqlToSnow.UserDefinedFunction;

[Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlFunctionMultilineIfTransformer : TSqlBaseTransformer<SqlBaseIf, TSqlFunctionToSqlContext>
{
    private readonly IIfStatementTargetManager IfStatementTransformer;

    [ImportingConstructor]
    public TSqlFunctionMultilineIfTransformer([Import("MultilineIfStatement", typeof(IIfStatementTargetManager), AllowDefault = true)] IIfStatementTargetManager ifStatementTransformer)
    {
        // AllowDefault leaves this null when no export named MultilineIfStatement is available.
        IfStatementTransformer = ifStatementTransformer;
    }

    protected override bool IsApplicable(SqlBaseIf delegator, TSqlFunctionToSqlContext context)
    {
        return ((TSqlStat)delegator.Statements[0]).Stat is SqlCompoundStat && TSqlDecorations.GetVariableName(delegator, context.ItemInstance).Count == 1;
    }

    protected override void BeforeChildren(SqlBaseIf node, TSqlFunctionToSqlContext ctx)
    {
        ctx.IsInsideIf = true;
        base.BeforeChildren(node, ctx);
    }

    protected override void Transform(SqlBaseIf node, IBuilderSlot target, TSqlFunctionToSqlContext ctx)
    {
        ctx.CteNameManager.CurrentObject = node;

        IfStatementTransformer.TransformIfStatement(node, target, ctx);
    }

    protected override void AfterChildren(SqlBaseIf node, TSqlFunctionToSqlContext ctx)
    {
        ctx.IsInsideIf = false;
        base.AfterChildren(node, ctx);
    }
}
