/*
 * Turns an Informatica assignment task into Snowflake Scripting statements. For each assignment,
 * the right-hand expression is parsed and translated to SQL, stored in a local variable through a
 * declaration whose initializer is a SELECT, and then saved to the control table by a call to
 * public.UpdateControlVariable. If an expression reads a variable that is also assigned in the
 * same task, that read is rewritten to fetch the value currently held in the control table. Parse
 * and translation failures are logged and reported as task issues, and a placeholder name stands
 * in for the failed expression. A task with no assignments produces a single SELECT 1.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Microsoft.Extensions.Logging;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Issues;
using Snowflake.SnowConvert.EtlToDbt.Context;
using Snowflake.SnowConvert.EtlToDbt.DbtGeneration.ExpressionProcessing;
using Snowflake.SnowConvert.EtlToDbt.Services;
using Snowflake.SnowConvert.EtlToDbt.Utils;
using Snowflake.SnowConvert.EtlToDbt.Variables;
using Snowflake.SnowConvert.EtlToDbt.Transformations.InformaticaToModel;
using Snowflake.SnowConvert.InfExpr.AST;
using Snowflake.SnowConvert.InfExpr.Parser;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;

namespace Snowflake.SnowConvert.EtlToDbt.EtlOrchestration.OrchestratorTaskTranslators.Informatica;

/// <summary>
/// Registered for composition under the same contract name that the constructor uses to import its
/// create-task emitter.
/// </summary>
[Export("InfPcToDbtAndSnowflakeScripting", typeof(IOrchestratorTaskTranslator))]
public class InfPcAssignmentTaskTranslator : InfPcTaskToSfTaskTranslator<InfPcAssignmentTask>
{
    /// <summary>
    /// One translator instance serves every assignment; each call to Translate gets a new
    /// TranslationContext.
    /// </summary>
    private readonly InformaticaExpressionTranslator expressionTranslator = new();
    /// <summary>
    /// Used only to log exceptions thrown while parsing or translating an assignment expression.
    /// </summary>
    private readonly ILogger logger;

    [ImportingConstructor]
    public InfPcAssignmentTaskTranslator(
        IIssueCommentGenerator issueCommentGenerator,
        [Import("InfPcToDbtAndSnowflakeScripting")] ISfCreateTaskEmitter sfCreateTaskEmitter,
        ITaskVariableWrapperService variableWrapperService,
        ILogger logger)
        : base(issueCommentGenerator, sfCreateTaskEmitter, variableWrapperService)
    {
        this.logger = logger;
    }

    /// <summary>
    /// Each assignment adds two statements in order: the local declaration, then the CALL that
    /// persists it, because the CALL reads the variable just declared.
    /// </summary>
    protected override IReadOnlyCollection<ISqlStatement> CreateTaskSqlStatement(
        InfPcAssignmentTask task,
        IOrchestratorTaskTranslationContext context)
    {
        var statements = new List<ISqlStatement>();
        // Empty when there is no orchestration context. The value is passed as the scope argument
        // of every control-table call and as the orchestrator name used by the expression
        // translator.
        var workflowScope = context.OrchestrationContext?.OrchestratorName ?? string.Empty;
        // Holds the target names of every assignment in the task, not just the current one. It
        // matches case-insensitively, so any right-hand side that mentions another target is
        // caught by ResolveAssignmentTargetReferences.
        var assignmentTargetNames = new HashSet<string>(
            task.Assignments.Select(a => InfPcNameUtilities.StripVariablePrefix(a.TargetVariableName)),
            System.StringComparer.OrdinalIgnoreCase);

        foreach (var assignment in task.Assignments)
        {
            var targetVarName = InfPcNameUtilities.StripVariablePrefix(assignment.TargetVariableName);
            // Lists the assignment targets that this right-hand side reads. These reads are later
            // replaced with control-table fetches.
            var selfReferences = ResolveAssignmentTargetReferences(task, assignment, assignmentTargetNames);

            var expression = TranslateAssignmentExpression(
                task,
                assignment.Expression,
                context,
                task.InputVariableReferences,
                selfReferences,
                workflowScope);

            // The translated expression is wrapped in a one-column SELECT, which becomes the
            // initializer of the declaration built below.
            var selectBody = Sql.SelectBody(null, new SqlExpr[] { expression });
            var selectExpr = Sql.SelectExpr(Sql.Select(selectBody));

            // Null when no output variable has this name. In that case the type attribute gets a
            // null data type, and the CALL below falls back to the plain target name.
            var targetVariable = task.OutputVariables.FirstOrDefault(v =>
                string.Equals(v.Name, targetVarName, System.StringComparison.OrdinalIgnoreCase));
            var letTypeAttribute = VariableCodeGenerationHelper.GetLetTypeAttribute(
                targetVariable?.DataType,
                InfPcToSnowflakeTypeMapper.Instance);

            var letStatement = Sql.LocalVariableAssignExpression(
                Sql.AssignEqual(Sql.AssignOperator(AssignOperators.Equal)),
                selectExpr);
            var setStatement = Sql.LocalVariableDeclare(
                Sql.NameList(new[] { Sql.SimpleName(targetVarName) }),
                letTypeAttribute,
                letStatement);

            // The declaration is emitted inline and terminated with a semicolon.
            var letExecTerm = Sql.StatementWithTermination(Sf.InlineDeclaration(setStatement), semicolon: true);

            // The issue's arguments are the variable name, its source type and its target type,
            // with "VARCHAR" shown when the target type is empty. targetVariable is non-null here
            // because IsRiskyTypeMapping returns false for null.
            if (IsRiskyTypeMapping(targetVariable))
            {
                this.AddTaskIssue<SqlSingleNameExpr>(
                    Sql.SingleNameExpr(targetVarName),
                    IssueName.InfPcAssignmentRiskyTypeMapping,
                    task,
                    context,
                    targetVarName,
                    targetVariable!.SourceDataType,
                    string.IsNullOrEmpty(targetVariable.DataType) ? "VARCHAR" : targetVariable.DataType);
            }

            statements.Add(letExecTerm);

            // Persist the assigned value to the control table through a procedure call,
            // passing the value wrapped in TO_VARIANT.
            var procedureName = "public.UpdateControlVariable";
            // The first argument is the variable's ConstantReference, or the stripped name when no
            // output variable matched. The second argument is the workflow scope.
            var jsonValue = Sql.LiteralExpr(Sql.Literal(targetVariable?.ConstantReference ?? targetVarName));
            var nameValue = Sql.LiteralExpr(Sql.Literal(workflowScope));
            // Reads the value of the local variable declared above, so the CALL must come after
            // the declaration.
            var valueHostParam = Sql.HostParameterName(Sql.SingleNameExpr(targetVarName));
            var variantExpr = Sql.FunctionExpr(Sql.SingleNameExpr("TO_VARIANT"),
                Sql.ArgumentList(Sql.Argument(valueHostParam)));
            var updateArgs = Sql.ArgumentList(
                Sql.Argument(jsonValue), Sql.Argument(nameValue), Sql.Argument(variantExpr));
            var callStatement = Sql.RoutineInvocation(Sql.SimpleName(procedureName), updateArgs);
            statements.Add(Sql.StatementWithTermination(Sql.Call(callStatement), semicolon: true));
        }

        // This is empty only when the task has no assignments. A SELECT 1 is then emitted so the
        // task still has a statement.
        if (statements.Count == 0)
        {
            statements.Add(Sql.StatementWithTermination(
                Sql.Select(
                    Sql.SelectBody(null, new SqlExpr[] { Sql.LiteralExpr(Sql.Literal(1)) })
                ), semicolon: true
            ));
        }

        return statements;
    }

    /// <summary>
    /// Never throws for a bad expression. A blank expression yields NULL, and any parse or
    /// translation failure yields the placeholder "_" after the issue is recorded through
    /// AddTaskIssue.
    /// </summary>
    private SqlExpr TranslateAssignmentExpression(
        InfPcAssignmentTask task,
        string expression,
        IOrchestratorTaskTranslationContext context,
        System.Collections.Generic.IEnumerable<EtlVariableReference> variableReferences,
        System.Collections.Generic.IReadOnlyList<Snowflake.SnowConvert.EtlToDbt.Variables.EtlVariableDefinition> targetReferenceDefinitions,
        string workflowScope)
    {
        // A blank expression becomes SQL NULL instead of going to the parser, so the declaration
        // still gets a right-hand side.
        if (string.IsNullOrWhiteSpace(expression))
        {
            return Sql.SingleNameExpr("NULL");
        }

        var combinedReferences = variableReferences;
        // Self-referenced targets are added to the input references so the translator accepts them
        // as known variables. ToList materializes the Concat once.
        if (targetReferenceDefinitions.Count > 0)
        {
            combinedReferences = variableReferences
                .Concat(targetReferenceDefinitions.Select(def => new EtlVariableReference
                {
                    ReferencedVariable = def,
                    IsInput = true
                }))
                .ToList();
        }

        InfExprExpression parsedExpression;
        try
        {
            var parser = new InfExprParser();
            parsedExpression = parser.ParseExpr(expression, System.Threading.CancellationToken.None);
        }
        catch (System.Exception parseEx)
        {
            // Exceptions of any type are caught here, so one malformed expression cannot stop the
            // other assignments in the task.
            logger.LogError(parseEx, "Failed to parse Assignment expression ({ExceptionType}): {Expression}", parseEx.GetType().Name, expression);
            return AddTaskIssue<SqlSingleNameExpr>(Sql.SingleNameExpr("_"), IssueName.InfPcAssignmentExpressionTranslationFailed, task, context, expression);
        }

        // A parser that returns null without throwing is reported with the same issue as a parse
        // exception.
        if (parsedExpression == null)
        {
            return AddTaskIssue<SqlSingleNameExpr>(Sql.SingleNameExpr("_"), IssueName.InfPcAssignmentExpressionTranslationFailed, task, context, expression);
        }

        SqlExpr sqlExpression;
        try
        {
            // The issue-reporter callback sends each issue found during translation back through
            // AddTaskIssue for this task and context. isControlFlowContext is set to true because
            // the result runs in a task body.
            var translationContext = new InformaticaExpressionTranslator.TranslationContext(
                functionRenamings: Snowflake.SnowConvert.EtlToDbt.Constants.InformaticaFunctionMappings.FunctionMappings,
                issueReporter: new Snowflake.SnowConvert.EtlToDbt.Context.EtlIssueReporter(
                    (compound, issueName, args) => AddTaskIssue<SqlExpr>(
                        (SqlExpr)compound,
                        issueName,
                        task,
                        context,
                        args)),
                variableReferences: combinedReferences,
                isControlFlowContext: true,
                orchestratorName: workflowScope,
                folderName: task.FolderName);

            sqlExpression = expressionTranslator.Translate(parsedExpression, translationContext);
        }
        catch (UnsupportedTaskPropertyException unsupportedMemberEx)
        {
            // This exception carries its own issue name, which is reported in place of the generic
            // translation-failed issue.
            logger.LogError(unsupportedMemberEx, "Unsupported task property in Assignment expression: {Expression}", expression);
            return AddTaskIssue<SqlSingleNameExpr>(Sql.SingleNameExpr("_"), unsupportedMemberEx.IssueName, task, context, expression);
        }
        catch (System.Exception ex)
        {
            logger.LogError(ex, "Failed to translate Assignment expression ({ExceptionType}): {Expression}", ex.GetType().Name, expression);
            return AddTaskIssue<SqlSingleNameExpr>(Sql.SingleNameExpr("_"), IssueName.InfPcAssignmentExpressionTranslationFailed, task, context, expression);
        }

        // When the RHS reads an assignment target, those reads are replaced
        // with fetches of the target's current value from the control table.
        if (targetReferenceDefinitions.Count > 0)
        {
            // Runs after translation because it rewrites the host parameters the translator
            // produced for those self-references.
            sqlExpression = InlineAssignmentTargetReads(sqlExpression, targetReferenceDefinitions, workflowScope);
        }

        return sqlExpression;
    }

    /// <summary>
    /// Returns at most one definition per target, in the order its references appear in the
    /// expression. The name takes the output variable's casing when one matches, and the data type
    /// falls back to VARCHAR when that type is empty or no variable matched.
    /// </summary>
    private static System.Collections.Generic.IReadOnlyList<EtlVariableDefinition> ResolveAssignmentTargetReferences(
        InfPcAssignmentTask task,
        InfPcAssignmentTask.AssignmentEntry assignment,
        ISet<string> assignmentTargetNames)
    {
        // Collects the variables referenced in the RHS that are also assignment targets,
        // treating each as a read of whatever that target currently holds.
        var referenceNames = InfPcVariableReferenceUtils.ExtractVariableReferencesFromExpression(assignment.Expression);
        var result = new System.Collections.Generic.List<EtlVariableDefinition>();
        var seen = new System.Collections.Generic.HashSet<string>(System.StringComparer.OrdinalIgnoreCase);

        foreach (var variable in referenceNames)
        {
            if (!assignmentTargetNames.Contains(variable))
            {
                continue;
            }

            var matchedTarget = task.OutputVariables
                .FirstOrDefault(v => string.Equals(v.Name, variable, System.StringComparison.OrdinalIgnoreCase));
            var resolvedName = matchedTarget?.Name ?? variable;
            // Duplicate references are dropped by resolved name, ignoring case, so a target read
            // twice yields one definition.
            if (!seen.Add(resolvedName))
            {
                continue;
            }

            var dataType = string.IsNullOrEmpty(matchedTarget?.DataType) ? "VARCHAR" : matchedTarget!.DataType;
            result.Add(new EtlVariableDefinition
            {
                Name = resolvedName,
                DataType = dataType
            });
        }

        return result;
    }

    /// <summary>
    /// Returns the translated RHS with every host parameter that names one of the given
    /// definitions rewritten to a fetch of that variable from the control table.
    /// </summary>
    private static SqlExpr InlineAssignmentTargetReads(
        SqlExpr expression,
        System.Collections.Generic.IReadOnlyList<EtlVariableDefinition> definitions,
        string workflowScope)
    {
        // The lookup is keyed case-insensitively by ConstantReference. When two definitions share
        // a key, the first one is kept.
        var byConstantReference = definitions.GroupBy(d => d.ConstantReference, System.StringComparer.OrdinalIgnoreCase)
            .ToDictionary(g => g.Key, g => g.First(), System.StringComparer.OrdinalIgnoreCase);

        ICompound compound = expression;
        var searcher = new ReplaceSearcher();
        // Replaces only host parameters whose identifier is a single name found in the lookup.
        // Every other host parameter is returned unchanged.
        searcher.Spec = RSpec<ReplaceState>.New<SqlHostParameterName, SqlExpr>(hostParam =>
        {
            if (hostParam.Identifier is SqlSingleNameExpr hostVar
                && byConstantReference.TryGetValue(hostVar.GetName(), out var referenced))
            {
                return VariableCodeGenerationHelper.CallToRetrieveVariableFromControlTable(
                    referenced,
                    InfPcToSnowflakeTypeMapper.Instance,
                    workflowScope);
            }
            return hostParam;
        });
        // compound is passed by ref so that a replacement at the root of the expression is also
        // seen by the caller.
        searcher.Execute(ref compound, Traversal.Preorder);

        return (SqlExpr)compound;
    }

    /// <summary>
    /// A variable is risky when its source type is known and is either decimal (with any target
    /// type) or maps to a date or timestamp type. For example, a source type of "string" with
    /// DataType "date" returns true, while a null SourceDataType returns false.
    /// </summary>
    private static bool IsRiskyTypeMapping(EtlVariableDefinition? variable)
    {
        if (variable?.SourceDataType == null)
        {
            return false;
        }

        if (string.Equals(variable.SourceDataType, "decimal", System.StringComparison.OrdinalIgnoreCase))
        {
            return true;
        }

        return variable.DataType?.ToUpperInvariant() is "TIMESTAMP" or "TIMESTAMP_NTZ" or "TIMESTAMP_TZ" or "DATE";
    }
}
