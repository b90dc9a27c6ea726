/*
 * Rewrites INSERT ... EXEC into three JavaScript statements, in order: a call to an
 * insertIntoTemporaryTable helper fed with the EXEC's dynamic SQL, an INSERT that copies every
 * column of SnowConvertPivotTemporaryTable into the original target, and an EXEC that drops that
 * table. IsApplicable stores the EXEC node in ExecuteStatement and Transform reads it later
 * through ExtractExec, so the check must run on a node before it is transformed. Because this
 * state lives on the transformer instance, it is shared across nodes.
 */
using System;
using System.Collections.Generic;
using Zenletia.Common.AST;
using Zenletia.JavaScript.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Zenletia.Common.Tools.Transform;
using Miberia.Snow.Common;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.Procedure;

[Export("TSql->Javascript", typeof(IExtensibleAstDelegate))]
public class TSqlInsertIntoExecTransformer : TSqlBaseTransformer<SqlInsertStatement, TSqlToJSContext>
{
    private const string DropTable = "DROP TABLE SnowConvertPivotTemporaryTable";
    private const string InsertIntoTemp = "insertIntoTemporaryTable";
    private const string SelectTempTable = "SnowConvertPivotTemporaryTable";
    private const string EXECCall = "EXEC";
    private const string DefaultKeyword = "DEFAULT";
    /// <summary>
    /// Injected generator whose ValidateInsertIntoFunction is registered as the helper adder for
    /// insertIntoTemporaryTable.
    /// </summary>
    private readonly TSqlInsetIntoExecHelperGenerator insetIntoExecHelperGenerator;

    [ImportingConstructor]
    public TSqlInsertIntoExecTransformer(TSqlInsetIntoExecHelperGenerator insetIntoExecHelperGenerator)
    {
        this.insetIntoExecHelperGenerator = insetIntoExecHelperGenerator;
    }

    /// <summary>
    /// Written by IsApplicable on a match and read by ExtractExec. It is not cleared on a failed
    /// match, so it holds the most recently matched EXEC.
    /// </summary>
    public SqlExecute ExecuteStatement { get; set; }

    /// <summary>
    /// Set 20 above Minimum so this transformer outranks Minimum-level ones for the same insert
    /// node.
    /// </summary>
    public override PriorityLevel SCPriority => PriorityLevel.Minimum + 20;

    protected override bool IsApplicable(SqlInsertStatement delegator, TSqlToJSContext context)
    {
        // Only an insert body statement whose insert body value is an INSERT ... EXEC matches;
        // INSERT ... VALUES or SELECT falls through to false.
        if (delegator.Body is TSqlInsertBodyStatement bodyStatement && 
            bodyStatement.IntoBody.InsertBody.Value is TSqlInsertIntoExecute insertExec)
        {
            ExecuteStatement = insertExec.Execute;
            return true;
        }
        
        return false;
    }

    protected override void Transform(SqlInsertStatement node, IBuilderSlot target, TSqlToJSContext ctx)
    {
        // Registers the helper under the same name the emitted call uses.
        ctx.HelpersManager.AddHelperAdderMethod<TSqlToJSContext>(InsertIntoTemp, insetIntoExecHelperGenerator.ValidateInsertIntoFunction);
        // The order matters: the temporary table must be filled before it is copied, and copied
        // before it is dropped.
        CreateExecCallWithBuilder<JSTemplateLiteral, JSTemplateLiteral.Builder>(InsertIntoTemp, ExtractExec(ctx), target);
        CreateInsert(node, target, ctx);
        CreateExecCall(EXECCall, JSEmit.Instance.Literal(DropTable), target);
    }

    private void CreateInsert(SqlInsertStatement node, IBuilderSlot target, TSqlToJSContext ctx)
    {
        // On any other body shape the INSERT is skipped, but the helper call and the drop are
        // still emitted.
        if (node.Body is not TSqlInsertBodyStatement { IntoBody: TSqlInsertIntoBodyStatement bodyStatement }) return;
        var columns = new List<SqlExpr> { TSql.SingleNameExpr("*") };
        var fromElement = Sequence.Create<SqlFromElement, SqlComma>(new List<SqlFromElement>
        {
            Sql.TableOrQueryFactor(Sql.SimpleName(SelectTempTable))
        });
        var selectBodyClauseSequence = Sql.SelectBodySequence(
            Sql.FromClause(true,fromElement));
        // Builds SELECT * FROM SnowConvertPivotTemporaryTable as a subquery that serves as the
        // insert source.
        var insertValues = Sql.InsertValuesSubQuery(Sql.Select(Sql.SelectBody(null,columns,
            selectBodyClauseSequence)));
        // Keeps the original target, INTO keyword, table hint, column list and output clause, and
        // uses the subquery in place of the EXEC source.
        var bodyStatements = TSql.InsertIntoBodyStatement(bodyStatement.InsertionTarget,
            bodyStatement.Into.HasValue,
            bodyStatement.WithTableHint.GetValueOrDefault(),
            bodyStatement.ColumnList.GetValueOrDefault(), bodyStatement.OutputClause.GetValueOrDefault(),
            null,
            insertValues);
        var insert = Sql.InsertStatement(Sql.InsertStartKeyword(), bodyStatements);
        // The rebuilt SQL INSERT goes through the Snow transformation and is added to the target
        // as a JavaScript statement.
        TSqlToSnowTransformationUtilities.TransformNodeToSnowAndAddJSStat(insert, target, ctx);
    }

    private void CreateExecCall(string callName, JSExpr argument, IBuilderSlot target)
    {
        var jsEmit = JSEmit.Instance;
        var stat = jsEmit.ExpressionStat(jsEmit.Call(jsEmit.SingleAccess(callName),
            argument));
        target.Add(stat);
    }

    /// <summary>
    /// Builds the same callName(argument) statement as CreateExecCall, but adds the argument as an
    /// unfinished builder, so the template literal builder from ExtractExec can be passed in
    /// directly.
    /// </summary>
    private void CreateExecCallWithBuilder<TNode, TBuilder>(string callName, TBuilder argument, IBuilderSlot target)
        where TNode : JSExpr, ICompound
        where TBuilder : BaseBuilder, IAstBuilder<TNode>
    {
        var jsEmit = JSEmit.Instance;
        var stat = new JSExpressionStat.Builder();

        var call = stat.GetExprBuilder<JSCall, JSCall.Builder>(JSCall.Factory);
        call.Method = jsEmit.SingleAccess(callName);
        call.GetArgumentsBuilder<JSArgList, JSArgList.Builder>(JSArgList.Factory).ArgumentsBuilder
            .AddWithBuilder<TNode>(argument);

        target.AddWithBuilder<JSExpressionStat, JSExpressionStat.Builder>(stat);
    }

    private JSTemplateLiteral.Builder ExtractExec(TSqlToJSContext ctx)
    {
        // An empty template literal is the fallback, returned when the EXEC has no usable argument
        // or the dynamic transform yields nothing.
        var dynamicExpressionResult = new JSTemplateLiteral.Builder();

        // Applies only to an EXEC with a string body whose first argument is a procedure argument
        // that does not start with the DEFAULT keyword, in any letter case.
        if (ExecuteStatement?.ExecuteBody is TSqlExecuteStringBody stringBody &&
            stringBody.Argument.First is TSqlExecuteProcedureArg procedureArg &&
            !procedureArg.Value.GetStart().Text.Equals(DefaultKeyword, StringComparison.OrdinalIgnoreCase))
        {
            var sqlExpr = procedureArg.Value;
            var transformer = new TSqlEmbeddedTransformer<TSqlToJSContext>(ctx, null);
            var dynamicTSqlTransform = new DynamicSqlTransformerToJs<TSqlToJSContext, TSqlToSnowContext>(sqlExpr, ctx,
                base.EwiProcessor, transformer);
            dynamicTSqlTransform.TryTransform<CollectDynamicTSqlInfoContext>
                (out var dynamicQueryResult, out _, true);

            // Only a non-null result replaces the empty fallback.
            if (dynamicQueryResult != null) dynamicExpressionResult = dynamicQueryResult;
        }

        return dynamicExpressionResult;
    }
}
