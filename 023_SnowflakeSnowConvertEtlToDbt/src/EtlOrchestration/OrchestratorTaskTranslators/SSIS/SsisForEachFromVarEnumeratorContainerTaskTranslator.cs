/*
 * Translates an SSIS foreach loop that walks the elements of a variable into Snowflake SQL. A
 * SELECT VALUE over FLATTEN of the source variable comes first. A cursor then reads that query's
 * result back through RESULT_SCAN(LAST_QUERY_ID()). The loop body copies the row's VALUE into each
 * mapped variable before running the converted nested tasks. The base class emits these pieces in
 * that order, and the cursor query depends on the FLATTEN select being the query that precedes it.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Issues;
using Snowflake.SnowConvert.EtlToDbt.Context;
using Snowflake.SnowConvert.EtlToDbt.Services;
using Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;
using Snowflake.SnowConvert.EtlToDbt.Utils;

namespace Snowflake.SnowConvert.EtlToDbt.EtlOrchestration.OrchestratorTaskTranslators.SSIS;

[Export("SsisToDbt", typeof(IOrchestratorTaskTranslator))]
[method: ImportingConstructor]
public class SsisForEachFromVarEnumeratorContainerTaskTranslator(
    IIssueCommentGenerator issueCommentGenerator,
    [Import("SsisToDbt")]
    ISfCreateTaskEmitter createTaskEmitter,
    ITaskVariableWrapperService variableWrapperService,
    [Import("SsisToDbt")]
    IEmbeddedOrchestrationTasksConverter embeddedTasksConverter)
    : SsisForEachLoopContainerTaskTranslatorBase<SsisForEachFromVarEnumeratorContainerTask, IOrchestratorTaskTranslationContext>(
        issueCommentGenerator,
        createTaskEmitter,
        variableWrapperService,
        embeddedTasksConverter)
{
    protected override ISqlStatement GetPreCursorStatements(SsisForEachFromVarEnumeratorContainerTask task, IOrchestratorTaskTranslationContext context)
    {
        // The source variable name is turned into its dbt constant reference form before it is
        // used in the FLATTEN call.
        var sourceVariableName = SsisVariableReferenceUtils.ConvertToDbtConstantReference(task.SourceVariableName);
        // The ":" prefix makes the name a variable reference inside the SQL rather than a column
        // name.
        SqlSingleNameExpr variableRef = Sql.SingleNameExpr(":" + sourceVariableName);
        SqlSingleNameExpr flattenFunc = Sql.SingleNameExpr("FLATTEN");
        SqlFunctionExpr flattenExpr = Sql.FunctionExpr(flattenFunc, Sql.ArgumentList([Sql.Argument(variableRef)]));
        // The FLATTEN call is parenthesized and used as a table function factor, so the statement
        // selects one row per element of the variable.
        SqlTableFunctionFactor tableFunc = Sql.TableFunctionFactor(Sql.ParenthesizedExpr([flattenExpr]));
        SqlSingleNameExpr valueColumn = Sql.SingleNameExpr("VALUE");
        SqlFromClause fromClause = Sql.FromClause(true, [tableFunc]);
        SqlSelectBody selectBody = Sql.SelectBody(null, [valueColumn], [fromClause]);
        return Sf.Stat(Sql.Select(selectBody), true);
    }

    /// <summary>
    /// The cursor query holds no variable reference of its own; it reads whatever result
    /// LAST_QUERY_ID() points to, so it relies on the FLATTEN select from GetPreCursorStatements
    /// coming before it.
    /// </summary>
    protected override ISqlStatement GetCursorDeclaration(
        SsisForEachFromVarEnumeratorContainerTask task,
        IOrchestratorTaskTranslationContext context)
    {
        // Comes from the base class as DdlIdentifierName plus "_cursor", the same name the FOR
        // loop iterates over.
        var cursorName = GetCursorName(task);

        // LAST_QUERY_ID()
        var lastQueryIdFunc = Sql.FunctionExpr(Sql.SingleNameExpr("LAST_QUERY_ID"), null);
        // RESULT_SCAN(LAST_QUERY_ID())
        var resultScanFuncExpr = Sql.FunctionExpr(
            Sql.SingleNameExpr("RESULT_SCAN"),
            Sql.ArgumentList([Sql.Argument(lastQueryIdFunc)]));

        // TABLE(RESULT_SCAN(LAST_QUERY_ID()))
        var tableFuncExpr = Sql.FunctionExpr(
            Sql.SingleNameExpr("TABLE"),
            Sql.ArgumentList([Sql.Argument(resultScanFuncExpr)]));
        var fromElement = Sql.TableOrQueryFactorExpression(tableFuncExpr);

        // SELECT "VALUE" FROM TABLE(RESULT_SCAN(LAST_QUERY_ID()))
        var valueColumn = Sql.SingleNameExpr("VALUE");
        var fromClause = Sql.FromClause(true, [fromElement]);
        var selectBody = Sql.SelectBody(null, [valueColumn], [fromClause]);
        var selectStmt = Sql.Select(selectBody);

        // CURSOR cursorName FOR <cursorQuery>
        var cursorDeclaration = Sf.CursorDeclaration(
            Sql.SimpleName(cursorName),
            Sql.CursorSetQueryOrName(selectStmt));

        return Sf.Stat(Sf.InlineDeclaration(cursorDeclaration), true);
    }

    /// <summary>
    /// Every variable mapping is read from the same VALUE field of the current row. For example,
    /// two mappings give two assignments that both receive the current element. The assignments are
    /// placed before the nested tasks so those tasks see the values of the current iteration.
    /// </summary>
    protected override List<ISqlStatement> GetForLoopBodyStatements(
        SsisForEachFromVarEnumeratorContainerTask task,
        IOrchestratorTaskTranslationContext context,
        List<ISqlStatement> convertedNestedTasks)
    {
        var bodyStatements = new List<ISqlStatement>();
        var rowVariableName = GetRowVariableName(task);

        var forEachVarAssignments = new List<ISqlStatement>();

        foreach (var variableMapping in task.VariableMappings)
        {
            // The mapping is converted to the dbt constant reference that becomes the target of
            // the assignment.
            var dbtType = SsisVariableReferenceUtils.ConvertToDbtConstantReference(variableMapping);

            // Appends this mapping's statements to forEachVarAssignments, taking the value from
            // the VALUE field of the loop's row variable.
            SsisForEachVariableAssignmentUtils.AddVariableAssignmentWithControlTableSync(
                forEachVarAssignments,
                dbtType,
                rowVariableName,
                "VALUE",
                context);
        }

        bodyStatements.AddRange(forEachVarAssignments);
        bodyStatements.AddRange(convertedNestedTasks);

        return bodyStatements;
    }
}
