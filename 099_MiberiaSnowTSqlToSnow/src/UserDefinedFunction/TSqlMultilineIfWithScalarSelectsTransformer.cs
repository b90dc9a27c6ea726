/*
 * Rewrites a function IF that has no ELSE IF or ELSE and whose BEGIN...END body holds only
 * single-variable assignments into one common table expression. Each body statement becomes one
 * CASE WHEN column. The condition is the converted IF condition, the value is a scalar subquery
 * built by the nested transformation provider, and the column is aliased with the converted
 * variable name. The CTE name manager's variable list decides whether a value overwrites an
 * earlier one, which controls both the uncarried-value report and whether an ELSE falls back to a
 * matching parameter. The CTE is named after the function object name registered for the IF.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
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
public class TSqlMultilineIfWithScalarSelectsTransformer : TSqlBaseTransformer<SqlBaseIf, TSqlFunctionToSqlContext>
{
    private readonly TSqlNestedTransformationProvider Provider;
    private readonly ITSqlProcedureVariableTransformationProvider ProcedureVariableTransformationProvider;

    public override PriorityLevel SCPriority => PriorityLevel.ELevel3;

    [ImportingConstructor]
    public TSqlMultilineIfWithScalarSelectsTransformer([Import(AllowDefault = true)] TSqlNestedTransformationProvider provider, ITSqlProcedureVariableTransformationProvider procedureVariableTransformationProvider)
    {
        Provider = provider;
        ProcedureVariableTransformationProvider = procedureVariableTransformationProvider;
    }

    protected override bool IsApplicable(SqlBaseIf delegator, TSqlFunctionToSqlContext context)
    {
        // Only an IF without ELSE IF or ELSE whose first statement is a compound block qualifies;
        // the block's statements are then checked one by one.
        if (delegator.ElseIf.Count == 0 && delegator.Else is { HasValue: false } && delegator.Statements[0] is TSqlStat { Stat: SqlCompoundStat body })
        {
            return OnlySelectsInsideIf(body, context);
        }

        return false;
    }

    protected override void Transform(SqlBaseIf node, IBuilderSlot target, TSqlFunctionToSqlContext ctx)
    {
        TransformIfStatementOnlySelects(node, target, ctx);
    }

    private void TransformIfStatementOnlySelects(SqlBaseIf node, IBuilderSlot target, TSqlFunctionToSqlContext ctx)
    {
        var cteBuilder = new SqlCommonTableExpression.Builder
        {
            Aas = true,
        };

        var queryBuilder =
            cteBuilder.GetQueryBuilder<SqlSelect, SqlSelect.Builder>(SqlSelect.Factory).GetSelectBodyBuilder<SfSelectBody, SfSelectBody.Builder>(SfSelectBody.Factory).ColumnsBuilder;

        ctx.CteNameManager.CurrentObject = node;
        IAst ifContext = node.ConditionalExpression;

        // The condition is converted in place through the ref parameter, so ifContext holds the
        // Snow form that serves as every WHEN condition below.
        TSqlToSnowTransformationUtilities.ApplyTransformToSnowForFunctions(ref ifContext, ctx);

        var statements = node.Statements;
        // When the first statement is a BEGIN...END block, its inner statements are iterated;
        // otherwise the IF's own statement list is used.
        if (node.Statements[0] is TSqlStat { Stat: SqlCompoundStat body })
        {
            statements = body.Statements;
        }

        // Names assigned by the IF's other arms, used below to tell whether this arm's variable is
        // also set elsewhere.
        var assignedInOtherArms = IfArmAssignments.NamesAssignedByOtherArms(node);

        foreach (var statement in statements)
        {
            var caseExpresssionBuilder = new SqlCaseExpr.Builder();
            var whenBuilder = new SqlCaseWhen.Builder
            {
                Condition = ifContext as SqlExpr
            };

            // Each statement is wrapped in its own one-element sequence, so the provider builds a
            // separate query per variable.
            var selectExpr = CreateSqlSelectExpression(node, Sequence.Create(new List<ISqlStatement>() { statement }), ctx);

            var builder = new SqlExprAlias.Builder();
            var aliasBuilder = builder.GetAliasBuilder<SqlAsClause, SqlAsClause.Builder>(SqlAsClause.Factory);
            var variableName = GetNameForAlias(statement, ctx);

            aliasBuilder.Name = variableName;
            aliasBuilder.Aas = true;

            var rawVariableText = variableName.GetName(NameFormat.Dslr);
            var sourceVariableName = TSqlDecorations.GetSingleVariableName(statement, ctx.ItemInstance);
            // Read before AddVariableToObjectList below, so it sees only entries that existed
            // before this statement is recorded.
            var overwritesEarlierValue = ctx.CteNameManager.VariableObject.ContainsKey(rawVariableText);

            ctx.CteNameManager.AddVariableToObjectList(node, rawVariableText);

            // A null source name short-circuits to false, so Contains is never reached with null.
            var otherArmCarriesTheValue = sourceVariableName != null
                                          && assignedInOtherArms.Contains(sourceVariableName);

            MarkValueNotCarried(node, selectExpr, rawVariableText, otherArmCarriesTheValue,
                overwritesEarlierValue, ctx);

            whenBuilder.Expr = selectExpr;

            caseExpresssionBuilder.CaseOptionBuilder.AddCaseOptionWithBuilder<SqlCaseWhen, SqlCaseWhen.Builder>(whenBuilder);
            AddParameterFallbackElse(caseExpresssionBuilder, sourceVariableName, overwritesEarlierValue, ctx);

            builder.GetExprSlot().AddExprWithBuilder<SqlCaseExpr, SqlCaseExpr.Builder>(caseExpresssionBuilder);
            queryBuilder.AddExprWithBuilder<SqlExprAlias, SqlExprAlias.Builder>(builder);
        }

        // The function object name registered for this IF is wrapped as a simple name, passed
        // through the procedure variable name transformation, and wrapped again as the CTE's query
        // name.
        cteBuilder.QueryName = SqlEmit.Instance.SimpleName((SqlIdent)ProcedureVariableTransformationProvider.TransformName(
            SqlEmit.Instance.SimpleName((SqlIdent)ctx.CteNameManager.FunctionObjectNames[node].Name), ctx));

        target.AddCommonTableExpr<SqlCommonTableExpression, SqlCommonTableExpression.Builder>(cteBuilder);
    }

    /// <summary>
    /// Records a variable whose value this WHEN emits when it overwrites an
    /// earlier value or another arm also assigns it.
    /// </summary>
    private void MarkValueNotCarried(SqlBaseIf node, SqlSelectExpr converted, string variable,
        bool otherArmCarriesTheValue, bool overwritesEarlierValue, TSqlFunctionToSqlContext ctx)
    {
        if (overwritesEarlierValue == false && otherArmCarriesTheValue == false)
        {
            return;
        }

        UncarriedVariableValueReporter.Record(ctx, converted, node, variable,
            ctx.CteNameManager.FunctionObjectNames[node].Name);
    }

    /// <summary>
    /// When the variable has no earlier value, the chain may fall back to the
    /// corresponding parameter instead of returning NULL.
    /// </summary>
    private void AddParameterFallbackElse(SqlCaseExpr.Builder caseBuilder, string sourceVariableName,
        bool overwritesEarlierValue, TSqlFunctionToSqlContext ctx)
    {
        if (overwritesEarlierValue)
        {
            return;
        }

        TSqlParameterNameUtils.TryAddParameterFallbackElse(caseBuilder, sourceVariableName,
            ProcedureVariableTransformationProvider, ctx);
    }

    private SqlName GetNameForAlias(ISqlStatement statement, TSqlFunctionToSqlContext ctx)
    {
        var variableName = TSqlDecorations.GetSingleVariableName(statement, ctx.ItemInstance);
        // The single variable name is rebuilt as an @-prefixed name before it is converted into
        // the Snow alias.
        var atName = TSqlEmit.Instance.AtName((SqlIdent)variableName);

        return TSqlToSnowTransformationUtilities.GetTransformedSimpleName(atName, ctx);
    }

    private SqlSelectExpr CreateSqlSelectExpression(SqlBaseIf node, Sequence<ISqlStatement> statements, TSqlFunctionToSqlContext ctx)
    {
        // A missing name manager falls back to a fresh empty one.
        var context = new NestedStatementContext
        {
            FunctionToSqlContext = ctx,
            TableNameManager = TSqlDecorations.GetMultiLineNameManager(node, ctx.ItemInstance) ?? new FunctionTableNameManager()
        };

        // If no provider was imported, Provider is null, so query is null as well.
        SqlSetQuery query = Provider?.CreateQuery(statements, context);
        return SqlEmit.Instance.SelectExpr(query);
    }

    private bool OnlySelectsInsideIf(SqlCompoundStat body, TSqlFunctionToSqlContext ctx)
    {
        foreach (var statement in body.Statements)
        {
            // Any statement that is not a TSqlStat or has no single assigned variable name rejects
            // the whole IF; an empty body passes, since the loop never runs.
            if (statement is not TSqlStat tstat || string.IsNullOrEmpty(TSqlDecorations.GetSingleVariableName(statement, ctx.ItemInstance)))
            {
                return false;
            }
        }

        return true;
    }
}
