/*
 * Builds the CASE options for an IF whose arms hold several statements: one WHEN for the IF
 * condition, one WHEN per ELSE IF, then an ELSE only when the source has one. The base class calls
 * AddIf, AddElseIf and AddElse in that order, so the CASE options follow the source arms. Each
 * arm's statement list goes to the nested transformation provider, which turns it into a query.
 * That query is wrapped as a subquery expression and becomes the option's result.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Transform;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.Utils;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.UserDefinedFunction;

/// <summary>
/// Provides branch structures for multi statements if statements.
/// </summary>
[Export("MultilineIfStatement", typeof(IIfStatementTargetManager))]
public class MultilineIfStatementTargetManager : IfStatementTargetManager
{
    private readonly TSqlNestedTransformationProvider Provider;

    /// <summary>
    /// The nested provider is imported with AllowDefault, so it may be null here.
    /// </summary>
    [ImportingConstructor]
    public MultilineIfStatementTargetManager(
            ITSqlProcedureVariableTransformationProvider procedureVariableTransformationProvider,
            [Import(AllowDefault = true)] TSqlNestedTransformationProvider provider
        ) : base(procedureVariableTransformationProvider)
    {
        Provider = provider;
    }

    /// <inheritdoc />
    public override void AddIf(SqlBaseIf node, IBuilderSlot target, TSqlFunctionToSqlContext ctx)
    {
        var when = new SqlCaseWhen.Builder();

        node.ConditionalExpression.SetTarget(when.GetConditionSlot(),
         SqlDefaults.DefaultCondition, ctx);

        // Unlike the other arms, the IF body is cast directly: its first statement must be a
        // TSqlStat wrapping a compound statement, or the cast throws.
        var statements = ((SqlCompoundStat)((TSqlStat)node.Statements[0]).Stat).Statements;

        when.Expr = CreateSqlSelectExpression(node, statements, ctx);

        target.AddCaseOptionWithBuilder<SqlCaseWhen, SqlCaseWhen.Builder>(when);
    }

    /// <inheritdoc />
    public override void AddElseIf(SqlBaseIf node, IBuilderSlot target, TSqlFunctionToSqlContext ctx)
    {
        var expr = node.ElseIf;
        // Each ELSE IF becomes its own WHEN, appended after the IF's WHEN, so CASE evaluates
        // conditions in source order.
        foreach (var elseIfStatement in expr)
        {
            var when = new SqlCaseWhen.Builder();

            elseIfStatement.ConditionalExpression.SetTarget(when.GetConditionSlot(),
            SqlDefaults.DefaultCondition, ctx);

            var statements = GetStatementsFromCompoundStat(elseIfStatement.Statements);

            // The outer IF node is passed, not the ELSE IF, so every arm reads the same multi-line
            // name manager decoration.
            when.Expr = CreateSqlSelectExpression(node, statements, ctx);
            target.AddCaseOptionWithBuilder<SqlCaseWhen, SqlCaseWhen.Builder>(when);
        }
    }

    /// <inheritdoc />
    public override void AddElse(SqlBaseIf node, IBuilderSlot target, TSqlFunctionToSqlContext ctx)
    {
        // With no ELSE, nothing is added here, which leaves room for the base class to append a
        // fallback ELSE that reads the previous CTE or a parameter.
        if (!node.Else.HasValue)
            return;

        var elseBuilder = new SqlCaseElse.Builder();

        var statements = GetStatementsFromCompoundStat(node.Else.Value.Statements);

        elseBuilder.Expr = CreateSqlSelectExpression(node, statements, ctx);

        target.AddCaseOptionWithBuilder<SqlCaseElse, SqlCaseElse.Builder>(elseBuilder);
    }

    /// <summary>
    /// Builder for the expression that models the internal statements.
    /// </summary>
    /// <param name="node"></param>
    /// <param name="statements"></param>
    /// <param name="ctx"></param>
    /// <returns></returns>
    private SqlSelectExpr CreateSqlSelectExpression(SqlBaseIf node, Sequence<ISqlStatement> statements, TSqlFunctionToSqlContext ctx)
    {
        // When the decoration is absent, each call gets a fresh name manager, so arms then share
        // no table names.
        var tableName = TSqlDecorations.GetMultiLineNameManager(node, ctx.ItemInstance);

        var newContext = new NestedStatementContext
        {
            FunctionToSqlContext = ctx,
            TableNameManager = tableName ?? new()
        };

        // With no provider imported, a null query is passed on to SelectExpr.
        var set = Provider?.CreateQuery(statements, newContext);

        return SqlEmit.Instance.SelectExpr(set);
    }

    /// <summary>
    /// Brings the statements of the compound stat.
    /// </summary>
    /// <param name="items"></param>
    /// <returns></returns>
    private Sequence<ISqlStatement> GetStatementsFromCompoundStat(Sequence<ISqlStatement> items)
    {
        // A single BEGIN…END wrapper is unwrapped to its inner statements; a null list, a longer
        // list, or a lone non-compound statement is returned unchanged.
        if (items is not null && items.Count == 1
           && items[0] is TSqlStat stat
           && stat.Stat is SqlCompoundStat PosibleCompoundStat)
        {
            return PosibleCompoundStat.Statements;
        }
        return items;
    }
}
