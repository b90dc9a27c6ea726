/*
 * Converts a T-SQL CREATE FUNCTION node by first copying its comments onto the output target, then
 * sending the function body into the statements builder of a routine body that carries those
 * comments. The shared assessment state's embedded level is raised in BeforeChildren and lowered
 * in AfterChildren, so it returns to its earlier value once this function's children are done.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools.Transform;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.Utils;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.Transact.Sql.Ast;
using System.ComponentModel.Composition;

namespace Miberia.Snow.TSqlToSnow.Functions.UDF;

[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
[Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlCreateFunctionTransformer : TSqlBaseTransformer<SqlCreateFunction, TSqlFunctionToSqlContext>
{
    protected override void Transform(SqlCreateFunction node, IBuilderSlot target, TSqlFunctionToSqlContext ctx)
    {
        // The dictionary returned here is reused below, so the routine body builder gets the same
        // original comments that were attached to the function.
        var commentsDictionary = TSqlRoutineEmitter.AddCommentsToFunction(node, target);

        if (target is IBuilderSlot<TSqlRoutineBody> snowflakeFunctionBodyBuilder)
        {
            // The body is emitted only when the slot can hold a routine body; any other kind of
            // slot receives the comments and nothing else.
            var builder = snowflakeFunctionBodyBuilder.GetBuilder<TSqlRoutineBody, TSqlRoutineBody.Builder>(TSqlRoutineBody.Factory)
                .AddOriginalComments<TSqlRoutineBody.Builder, TSqlRoutineBody>(commentsDictionary, SfLanguageServices.Instance);
            node.Body.Value.SetTarget(builder.StatementsBuilder, ctx);
        }
    }

    protected override void BeforeChildren(SqlCreateFunction node, TSqlFunctionToSqlContext ctx)
    {
        // The level is raised before base processing so that every child sees the deeper nesting.
        ctx.AssessmentState.IncreaseEmbeddedLevel();

        base.BeforeChildren(node, ctx);
    }

    protected override void AfterChildren(SqlCreateFunction node, TSqlFunctionToSqlContext ctx)
    {
        // This decrement balances the increment in BeforeChildren, so nested functions do not
        // leave the level too high.
        ctx.AssessmentState.DecreaseEmbeddedLevel();

        base.AfterChildren(node, ctx);
    }
}
