/*
 * Converts an IF statement inside a function when its first statement is not a compound block and
 * exactly one variable name is decorated on it. The rewrite itself is delegated to the imported
 * SinglelineIfStatement target manager. ctx.IsInsideIf is true while the IF's children are
 * visited. Afterwards the flag is reset and ctx.IfVariableName is registered for the CTE name
 * manager's current object.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.UserDefinedFunction;

[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
[Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlFunctionIfStatementTransformer : TSqlBaseTransformer<SqlBaseIf, TSqlFunctionToSqlContext>
{
    /// <summary>
    /// Imported with AllowDefault, so this field is null when no SinglelineIfStatement export
    /// exists.
    /// </summary>
    private readonly IIfStatementTargetManager IfStatementTargetManager;

    [ImportingConstructor]
    public TSqlFunctionIfStatementTransformer
    (
        [Import("SinglelineIfStatement", typeof(IIfStatementTargetManager), AllowDefault = true)]
        IIfStatementTargetManager ifStatementTargetManager
    )
    {
        this.IfStatementTargetManager = ifStatementTargetManager;
    }

    protected override bool IsApplicable(SqlBaseIf delegator, TSqlFunctionToSqlContext context)
=> !IsSqlCompound(delegator.Statements[0]) && TSqlDecorations.GetVariableName(delegator, context.ItemInstance).Count == 1;

    /// <summary>
    /// A compound statement is recognised only when it is wrapped in a TSqlStat. A bare
    /// SqlCompoundStat returns false.
    /// </summary>
    private bool IsSqlCompound(ISqlStatement stat)
        => stat is TSqlStat tsqlStat &&
        tsqlStat.Stat is SqlCompoundStat;

    protected override void BeforeChildren(SqlBaseIf node, TSqlFunctionToSqlContext ctx)
    {
        ctx.IsInsideIf = true;
        base.BeforeChildren(node, ctx);
    }

    protected override void AfterChildren(SqlBaseIf node, TSqlFunctionToSqlContext ctx)
    {
        ctx.IsInsideIf = false;
        // Registration happens after the children, when the visit of the branch has had the chance
        // to set IfVariableName.
        ctx.CteNameManager.AddVariableToObjectList(ctx.CteNameManager.CurrentObject, ctx.IfVariableName);
        base.AfterChildren(node, ctx);
    }

    protected override void Transform(SqlBaseIf node, IBuilderSlot target, TSqlFunctionToSqlContext ctx)
    {
        this.IfStatementTargetManager.TransformIfStatement(node, target, ctx);
    }
}
