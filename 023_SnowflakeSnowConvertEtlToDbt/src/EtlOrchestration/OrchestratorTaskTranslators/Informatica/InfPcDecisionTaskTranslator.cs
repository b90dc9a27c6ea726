/*
 * Turns an Informatica Decision task into a Snowflake Scripting body that evaluates the task's
 * condition to a boolean and publishes it with SYSTEM$SET_RETURN_VALUE. The condition is tried
 * first as a pure status predicate, then as a mixed status/variable condition, and finally through
 * the generic expression gateway. A missing condition, a failed parse, a null translation or an
 * UnsupportedTaskPropertyException falls back to literal TRUE with an issue attached. Status
 * references resolve through the orchestrator pipeline to the DDL name of an enabled task that has
 * a path to this decision.
 */
using System.ComponentModel.Composition;
using Microsoft.Extensions.Logging;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Issues;
using Microsoft.Extensions.Logging.Abstractions;
using Snowflake.SnowConvert.EtlToDbt.Constants;
using Snowflake.SnowConvert.EtlToDbt.Context;
using Snowflake.SnowConvert.EtlToDbt.Dag;
using Snowflake.SnowConvert.EtlToDbt.DbtGeneration.ExpressionProcessing;
using Snowflake.SnowConvert.EtlToDbt.Utils;
using Snowflake.SnowConvert.EtlToDbt.Services;
using Snowflake.SnowConvert.EtlToDbt.Variables;
using Snowflake.SnowConvert.InfExpr.AST;
using Snowflake.SnowConvert.InfExpr.Parser;

namespace Snowflake.SnowConvert.EtlToDbt.EtlOrchestration.OrchestratorTaskTranslators.Informatica;

/// <summary>
/// Exported under the same contract name that the constructor uses to import the task emitter.
/// </summary>
[Export("InfPcToDbtAndSnowflakeScripting", typeof(IOrchestratorTaskTranslator))]
[method: ImportingConstructor]
public class InfPcDecisionTaskTranslator(
    IIssueCommentGenerator issueCommentGenerator,
    [Import("InfPcToDbtAndSnowflakeScripting")]
    ISfCreateTaskEmitter sfCreateTaskEmitter,
    ITaskVariableWrapperService variableWrapperService,
    ILogger logger
) : InfPcTaskToSfTaskTranslator<InfPcDecisionTask>(issueCommentGenerator, sfCreateTaskEmitter, variableWrapperService)
{
    /// <summary>
    /// Shared by the declaration and the SYSTEM$SET_RETURN_VALUE argument, so the two statements
    /// always refer to the same variable.
    /// </summary>
    private const string ResultVariableName = "result";

    /// <summary>
    /// One translator instance serves both the generic gateway path and the per-leaf translation of
    /// mixed conditions.
    /// </summary>
    private readonly InformaticaExpressionTranslator expressionTranslator = new();

    /// <summary>
    /// Produces two statements in order: declare result as the boolean from SELECT IFF(condition,
    /// true, false), then call SYSTEM$SET_RETURN_VALUE with it. The call reads the variable, so the
    /// declaration must come first.
    /// </summary>
    protected override IReadOnlyCollection<ISqlStatement> CreateTaskSqlStatement(
        InfPcDecisionTask task, IOrchestratorTaskTranslationContext context)
    {
        SqlExpr conditionCore;
        if (string.IsNullOrWhiteSpace(task.ConditionExpression))
        {
            // A Decision task without a condition cannot gate anything downstream; degrade
            // rather than aborting the whole orchestrator translation.
            conditionCore = UnconditionalTrueWithIssue(task, context, IssueName.InfPcDecisionMissingCondition);
        }
        else
        {
            try
            {
                // A null result, from a parse failure or from the gateway, degrades to TRUE and
                // records the untranslated expression text in the issue.
                conditionCore = TranslateConditionExpression(
                        task, task.ConditionExpression, context, task.ConditionVariableReferences) ??
                    UnconditionalTrueWithIssue(task, context, IssueName.InfPcTaskPropertyFailedToTranslate, task.ConditionExpression);
            }
            catch (UnsupportedTaskPropertyException exception)
            {
                logger.LogError(exception, "Unsupported task property in Decision condition: {Expression}", task.ConditionExpression);
                // The issue name comes from the exception, so the specific unsupported property is
                // reported instead of a generic failure.
                conditionCore = UnconditionalTrueWithIssue(task, context, exception.IssueName, task.ConditionExpression);
            }
        }

        // Snowflake's IFF takes the else branch when its condition is not true, so a condition
        // that evaluates to NULL yields false instead of NULL.
        var conditionFlag = Sql.FunctionExpr(
            Sql.SingleNameExpr(Sql.Ident("IFF")),
            Sql.ArgumentList(new SqlArgument[]
            {
                Sql.Argument(conditionCore),
                Sql.Argument(Sql.LiteralExpr(Sql.Literal("true"))),
                Sql.Argument(Sql.LiteralExpr(Sql.Literal("false")))
            }));

        var selectResult = Sql.SelectExpr(Sql.Select(Sql.SelectBody(null, [conditionFlag])));

        var resultDeclaration = Sql.LocalVariableDeclare(
            Sql.NameList(new[] { Sql.SimpleName(Sql.Ident(ResultVariableName)) }),
            Sql.DataTypeAttribute(Sql.SimpleDataType(Sql.TypeAliasKeyword(SqlTypeAlias.Boolean))),
            Sql.LocalVariableAssignExpression(
                Sql.AssignEqual(Sql.AssignOperator(AssignOperators.Equal)),
                selectResult));

        var declarationStatement = Sql.StatementWithTermination(
            Sf.InlineDeclaration(resultDeclaration), true);

        var setReturnValueStatement = Sql.StatementWithTermination(
            Sql.Call(
                Sql.RoutineInvocation(
                    Sql.SimpleName(Sql.Ident("SYSTEM$SET_RETURN_VALUE")),
                    Sql.ArgumentList(Sql.Argument(Sql.HostParameterName(Sql.SingleNameExpr(Sql.Ident(ResultVariableName)))))
                )
            ), true);

        return
        [
            declarationStatement,
            setReturnValueStatement
        ];
    }

    /// <summary>
    /// The decision then passes unconditionally; AddTaskIssue attaches the issue to that TRUE
    /// literal, and args fill the issue message.
    /// </summary>
    private SqlExpr UnconditionalTrueWithIssue(
        InfPcDecisionTask task,
        IOrchestratorTaskTranslationContext context,
        IssueName issue,
        params object[] args)
    {
        return AddTaskIssue(Sql.LiteralExpr(LiteralValue.True), issue, task, context, args);
    }

    private SqlExpr? TranslateConditionExpression(
        InfPcDecisionTask task, string expression, IOrchestratorTaskTranslationContext context,
        IEnumerable<EtlVariableReference>? variableReferences)
    {
        if (string.IsNullOrWhiteSpace(expression))
        {
            // Null tells the caller to use its TRUE fallback.
            return null;
        }

        try
        {
            // Status predicates and mixed status/variable conditions are translated directly;
            // anything else goes through the generic expression path.
            var parsed = new InfExprParser().ParseExpr(expression);
            // If parsing returns null, both specialised translators are skipped and the raw string
            // goes to the gateway.
            if (parsed is not null)
            {
                var statusCondition = Utils.InfPcStatusCondition.TryTranslate(parsed,
                    taskName => ResolveStatusTaskDdlName(taskName, task, context));
                if (statusCondition is not null)
                {
                    return statusCondition;
                }

                var mixedCondition = Utils.InfPcDecisionMixedCondition.TryTranslate(
                    parsed,
                    taskName => ResolveStatusTaskDdlName(taskName, task, context),
                    leaf => TryTranslateVariableLeaf(leaf, task, context, variableReferences));
                if (mixedCondition is not null)
                {
                    return mixedCondition;
                }
            }

            // Unlike the leaf path, issues reported here are attached to the task through
            // AddTaskIssue.
            return InfPcExpressionTranslationGateway.Translate(
                expression,
                expressionTranslator,
                () => new InformaticaExpressionTranslator.TranslationContext(
                    functionRenamings: InformaticaFunctionMappings.FunctionMappings,
                    issueReporter: new EtlIssueReporter((compound, issueName, args) => AddTaskIssue(compound, issueName, task, context, args)),
                    variableReferences: variableReferences,
                    isControlFlowContext: true,
                    orchestratorName: context.OrchestratorName,
                    folderName: task.FolderName),
                false);
        }
        catch (UnsupportedTaskPropertyException)
        {
            // Rethrown so CreateTaskSqlStatement can report the exception's own issue name.
            throw;
        }
        catch (Exception exception)
        {
            logger.LogError(exception, "Failed to parse Decision condition expression: {Expression}", expression);
            // Any other failure is logged and mapped to null, which the caller turns into TRUE
            // with a translation-failure issue.
            return null;
        }
    }

    // A mixed-clause leaf that cannot be translated into a usable expression collapses to NULL,
    // so the surrounding clause can absorb it.
    private SqlExpr? TryTranslateVariableLeaf(
        InfExprExpression leaf,
        InfPcDecisionTask task,
        IOrchestratorTaskTranslationContext context,
        IEnumerable<EtlVariableReference>? variableReferences)
    {
        // Captured by the issue-reporter lambda below and set when the translator reports any
        // issue for this leaf.
        var reportedIssue = false;

        try
        {
            var result = expressionTranslator.Translate(
                leaf,
                new InformaticaExpressionTranslator.TranslationContext(
                    functionRenamings: InformaticaFunctionMappings.FunctionMappings,
                    issueReporter: new EtlIssueReporter((compound, _, _) =>
                    {
                        // The compound is returned unchanged so translation can continue; the
                        // issue is only noted here, not recorded on the task.
                        reportedIssue = true;
                        return compound;
                    }),
                    variableReferences: variableReferences,
                    isControlFlowContext: true,
                    orchestratorName: context.OrchestratorName,
                    folderName: task.FolderName));

            // A reported issue means the leaf was only translated into a degraded result;
            // treat it as unusable.
            if (reportedIssue)
            {
                return null;
            }

            return result;
        }
        catch (UnsupportedTaskPropertyException)
        {
            // Unsupported properties inside a leaf give NULL, the same result as a reported issue,
            // and are not rethrown.
            return null;
        }
        catch (InvalidOperationException)
        {
            return null;
        }
    }

    /// <summary>
    /// Matches the name case-insensitively against each enabled node's Id or element Name and
    /// returns the node's DdlIdentifierName upper-cased. Null results when there is no pipeline, no
    /// node matches, or the matched node has no path to the decision. For example, a name that
    /// matches a node outside this decision's upstream chain resolves to null.
    /// </summary>
    private static string? ResolveStatusTaskDdlName(
        string taskName, InfPcDecisionTask decision, IOrchestratorTaskTranslationContext context)
    {
        var pipeline = context.OrchestratorPipeline;
        if (pipeline is null)
        {
            return null;
        }

        foreach (var node in pipeline.Nodes)
        {
            // Disabled tasks have no artifact to link against.
            if (node.Element is IDisabledOrchestratorTask)
            {
                // Skipping disabled nodes lets a later enabled node with the same name be the
                // match.
                continue;
            }

            var byName = string.Equals(node.Id, taskName, StringComparison.OrdinalIgnoreCase) ||
                         string.Equals(node.Element.Name, taskName, StringComparison.OrdinalIgnoreCase);

            // The first matching node ends the search even when its path check fails; later nodes
            // are not tried.
            if (byName)
            {
                // Reference the artifact only when this decision actually depends on the target.
                return pipeline.HasPath(node.Id, decision.Name)
                    ? node.Element.DdlIdentifierName.ToUpperInvariant()
                    : null;
            }
        }

        return null;
    }
}
