/*
 * Handles scalar function bodies marked as inline by the function pattern, emitting only the main
 * return statement's value. Boolean returns go through the boolean emitter. Subquery returns send
 * their query expression straight into the target statement sequence. A return that reads the
 * session schema is added as a bare expression rather than wrapped in a SELECT. Any other value
 * becomes the single column of a new SELECT.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools.Transform;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.SystemTables;
using Miberia.Snow.TSqlToSnow.Utils;
using Miberia.Transact.Sql.Ast;
using System.ComponentModel.Composition;

namespace Miberia.Snow.TSqlToSnow.Functions.UDF;

[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
[Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlInlineFunctionBodyTransformer : TSqlBaseTransformer<TSqlRoutineBody, TSqlFunctionToSqlContext>
{
    public override PriorityLevel SCPriority => PriorityLevel.High;

    protected override bool IsApplicable(TSqlRoutineBody delegator, TSqlFunctionToSqlContext context)
    {
        return context.FunctionPattern.IsInlineScalarFunction;
    }

    protected override void Transform(
        TSqlRoutineBody node,
        IBuilderSlot target,
        TSqlFunctionToSqlContext ctx)
    {
        ctx.EmitsReturnedExpressionAlone = true;
        var mainReturnStatement = ctx.FunctionPattern.MainReturnStatement;
        // True only when the return has a value that is an expression other than a subquery and
        // the helper reports a read of the session schema. It decides between a bare expression
        // and a SELECT wrapper in both the boolean and the non-boolean paths.
        var readsSessionSchema = mainReturnStatement.ReturnValue is
            {
                HasValue: true,
                Value: SqlExpr returnExpr and not SqlSubQuery
            } &&
            TSqlInlineUdfObjectIdExistence.ReadsSessionSchema(returnExpr);

        if (TSqlBooleanReturnValueEmitter.ReturnsBoolean(ctx) &&
            mainReturnStatement.ReturnValue.HasValue)
        {
            var booleanReturnValue = TSqlBooleanReturnValueEmitter.BooleanReturnValue(
                mainReturnStatement,
                ctx);
            // If the boolean emitter yields nothing usable, control falls through to the general
            // handling of the raw return value.
            if (booleanReturnValue is SqlExpr booleanExpr)
            {
                if (readsSessionSchema)
                {
                    target.AddNode<SqlExpr>(booleanExpr);
                    return;
                }

                var selectBuilder = new SqlSelect.Builder();
                var selectBodyBuilder = selectBuilder.GetSelectBodyBuilder<TSqlSelectBody, TSqlSelectBody.Builder>(
                    TSqlSelectBody.Factory);
                selectBodyBuilder.ColumnsBuilder.Add(booleanExpr);

                target.AddWithBuilder<SqlSelect, SqlSelect.Builder>(selectBuilder);
                return;
            }
        }

        var returnValue = mainReturnStatement.ReturnValue.Value;

        if (returnValue is SqlSubQuery subQuery)
        {
            // For a subquery return, the inner query expression is emitted into the target in
            // place of a SELECT wrapper. Because of the cast, the target must be a statement
            // sequence builder here.
            var visitedStatement = (ISequenceBuilder<ISqlStatement>)target;
            subQuery.QueryExpression.SetTarget(visitedStatement, ctx);
            return;
        }

        if (readsSessionSchema &&
            TSqlBooleanReturnValueEmitter.ReturnValue(mainReturnStatement, ctx) is SqlExpr objectIdExpr)
        {
            target.AddNode<SqlExpr>(objectIdExpr);
            return;
        }

        // Last case: the return value is transformed into the column list of a fresh SELECT.
        var fallbackReturnSelectBuilder = new SqlSelect.Builder();
        var fallbackReturnSelectBodyBuilder = fallbackReturnSelectBuilder.GetSelectBodyBuilder<TSqlSelectBody, TSqlSelectBody.Builder>(
            TSqlSelectBody.Factory);

        returnValue.SetTarget(fallbackReturnSelectBodyBuilder.ColumnsBuilder, ctx);

        target.AddWithBuilder<SqlSelect, SqlSelect.Builder>(fallbackReturnSelectBuilder);
    }
}
