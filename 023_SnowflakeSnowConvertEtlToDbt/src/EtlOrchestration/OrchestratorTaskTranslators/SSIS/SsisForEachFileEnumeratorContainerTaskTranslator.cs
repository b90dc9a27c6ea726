using Snowflake.SnowConvert.EtlToDbt.Context;
using Snowflake.SnowConvert.EtlToDbt.Services;
using Snowflake.SnowConvert.EtlToDbt.Utils;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Issues;
using Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;

namespace Snowflake.SnowConvert.EtlToDbt.EtlOrchestration.OrchestratorTaskTranslators.SSIS;

/// <summary>
/// Translator for SSIS Foreach File Enumerator Container Task.
/// Converts the file enumerator loop to a <c>LIST</c> command followed by a cursor <c>FOR</c> loop
/// over its result, assigning the current file value to the mapped task variables.
/// </summary>
[Export("SsisToDbt", typeof(IOrchestratorTaskTranslator))]
public class SsisForEachFileEnumeratorContainerTaskTranslator : SsisForEachLoopContainerTaskTranslatorBase<SsisForEachFileEnumeratorContainerTask, IOrchestratorTaskTranslationContext>
{
    [ImportingConstructor]
    public SsisForEachFileEnumeratorContainerTaskTranslator(
      IIssueCommentGenerator issueCommentGenerator,
      [Import("SsisToDbt")] ISfCreateTaskEmitter createTaskEmitter,
      ITaskVariableWrapperService variableWrapperService,
      [Import("SsisToDbt")] IEmbeddedOrchestrationTasksConverter embeddedTasksConverter
   ) : base(issueCommentGenerator, createTaskEmitter, variableWrapperService, embeddedTasksConverter)
    {
    }

    /// <summary>
    /// Translates the container. When the loop is bound to a stage path and not collapsed,
    /// the mapped variables are bound to the current row's STAGE_FILE_PATH while the
    /// container is translated, and the previous bindings are restored afterwards.
    /// </summary>
    protected override System.Collections.Generic.IReadOnlyCollection<ISqlStatement> CreateTaskSqlStatement(
      SsisForEachFileEnumeratorContainerTask task,
      IOrchestratorTaskTranslationContext context)
    {
        // Shared, mutable map from variable constant references to the expression holding the
        // current file; nested translations read it while this container is translated.
        System.Collections.Generic.IDictionary<string, string> collapsedFileValueBindings =
            context.OrchestrationContext?.ForEachCurrentFileStagePaths;

        // Without the shared map, with a collapsed loop, or with no stage path, no bindings are
        // pushed and translation is left to the base class.
        if (collapsedFileValueBindings == null
            || ShouldCollapseLoop(task, context)
            || !TryGetBoundStagePath(task, context, out string boundFileValueStagePath))
        {
            return base.CreateTaskSqlStatement(task, context);
        }

        string rowVariableName = GetRowVariableName(task);
        string boundFileValueExpression = $"{rowVariableName}.STAGE_FILE_PATH";
        var previousBindings = new System.Collections.Generic.Dictionary<string, string>(
            StringComparer.OrdinalIgnoreCase);

        foreach (string variableMapping in task.VariableMappings)
        {
            string constantReference = SsisVariableReferenceUtils.ConvertToDbtConstantReference(
                variableMapping);

            // Only the first prior value is saved, so duplicate mappings that convert to the same
            // reference cannot overwrite the saved value with this container's own binding.
            // Comparison ignores case.
            if (!previousBindings.ContainsKey(constantReference))
            {
                collapsedFileValueBindings.TryGetValue(
                    constantReference,
                    out string previousBinding);
                // A null here records that the key was absent, so the restore step removes it
                // rather than leaving a null value behind.
                previousBindings[constantReference] = previousBinding;
            }

            collapsedFileValueBindings[constantReference] = boundFileValueExpression;
        }

        try
        {
            // Nested tasks are translated inside this call and see the bound STAGE_FILE_PATH
            // expression for the mapped variables.
            return base.CreateTaskSqlStatement(task, context);
        }
        finally
        {
            // Restores in finally so an outer container's bindings survive both nested translation
            // and exceptions.
            foreach (var previousBinding in previousBindings)
            {
                string constantReference = previousBinding.Key;
                string previousExpression = previousBinding.Value;

                if (previousExpression == null)
                {
                    collapsedFileValueBindings.Remove(constantReference);
                }
                else
                {
                    collapsedFileValueBindings[constantReference] = previousExpression;
                }
            }
        }
    }

    /// <summary>
    /// Emits the LIST command over the bound stage path, or over the folder with a warning
    /// when no stage path is bound. Unapplied property expressions add a further warning.
    /// </summary>
    protected override ISqlStatement GetPreCursorStatements(
      SsisForEachFileEnumeratorContainerTask task,
      IOrchestratorTaskTranslationContext context)
    {
        var fileEnumeratorProperties = task.FileEnumeratorProperties;
        ISqlStatement listStatement;
        // Falling back to the folder produces a LIST that is flagged as an unbound stage path for
        // manual review.
        if (TryGetBoundStagePath(task, context, out string boundStagePath))
        {
            listStatement = SsisForEachFileEnumeratorUtils.EmitBoundListCommand(
                boundStagePath, fileEnumeratorProperties.FileSpec);
        }
        else
        {
            listStatement = SsisForEachFileEnumeratorUtils.EmitListCommand(
                fileEnumeratorProperties.Folder, fileEnumeratorProperties.FileSpec);
            listStatement = AddTaskIssue(
                listStatement,
                IssueName.ForEachFileEnumeratorUnboundStagePath,
                task,
                context);
        }

        // This issue is added on top of any unbound-path issue, so one LIST may carry both.
        if (task.HasUnappliedPropertyExpressions)
        {
            listStatement = AddTaskIssue(
                listStatement,
                IssueName.ExpressionGenerationFailed,
                task,
                context);
        }

        return listStatement;
    }

    /// <summary>
    /// The loop is collapsed when the orchestration context marks this container as collapsed.
    /// </summary>
    protected override bool ShouldCollapseLoop(
      SsisForEachFileEnumeratorContainerTask task,
      IOrchestratorTaskTranslationContext context)
    {
        return context.OrchestrationContext?
            .CollapsedForEachFileContainers.Contains(task.FullName) == true;
    }

    /// <summary>
    /// Declares the result-scan cursor over the LIST output from the retrieve mode, folder,
    /// subfolder traversal flag and bound stage path.
    /// </summary>
    protected override ISqlStatement GetCursorDeclaration(
      SsisForEachFileEnumeratorContainerTask task,
      IOrchestratorTaskTranslationContext context)
    {
        var cursorName = GetCursorName(task);
        var fileEnumeratorProperties = task.FileEnumeratorProperties;
        // The return value is ignored; when nothing is bound, the path is an empty string and the
        // folder settings drive the cursor.
        TryGetBoundStagePath(task, context, out string boundStagePath);
        return SsisForEachFileEnumeratorUtils.EmitResultScanCursor(
            cursorName,
            fileEnumeratorProperties.RetrieveMode,
            fileEnumeratorProperties.Folder,
            fileEnumeratorProperties.TraverseSubfolders,
            boundStagePath);
    }

    /// <summary>
    /// Assigns the FILE_VALUE column of the current row to every configured task variable.
    /// </summary>
    protected override System.Collections.Generic.List<ISqlStatement> GetForLoopBodyStatements(
      SsisForEachFileEnumeratorContainerTask task,
      IOrchestratorTaskTranslationContext context,
      System.Collections.Generic.List<ISqlStatement> convertedNestedTasks)
    {
        List<ISqlStatement> bodyStatements = new List<ISqlStatement>();
        var cursorVariableName = GetRowVariableName(task);

        foreach (var variableMapping in task.VariableMappings)
        {
            var variableName = SsisVariableReferenceUtils.ConvertToDbtConstantReference(variableMapping);

            // Every mapped variable receives the same FILE_VALUE column of the current row.
            SsisForEachVariableAssignmentUtils.AddVariableAssignmentWithControlTableSync(
               bodyStatements, variableName, cursorVariableName, "FILE_VALUE", context);
        }

        // Add nested task statements for complete container processing
        bodyStatements.AddRange(convertedNestedTasks);

        return bodyStatements;
    }

    /// <summary>
    /// Precedence: a path bound in the orchestration context for this container's full name, then
    /// the task's own land stage path. Returns false with an empty string when neither exists.
    /// </summary>
    private static bool TryGetBoundStagePath(
      SsisForEachFileEnumeratorContainerTask task,
      IOrchestratorTaskTranslationContext context,
      out string boundStagePath)
    {
        if (context.OrchestrationContext?.ForEachFileStagePaths.TryGetValue(
            task.FullName,
            out boundStagePath) == true)
        {
            return true;
        }

        boundStagePath = task.LandStagePath ?? string.Empty;
        return task.LandStagePath != null;
    }
}
