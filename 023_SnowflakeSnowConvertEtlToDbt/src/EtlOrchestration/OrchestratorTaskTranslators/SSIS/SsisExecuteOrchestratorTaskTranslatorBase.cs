#nullable disable
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Issues;
using Miberia.Snow.Common.AgentJob;
using Snowflake.SnowConvert.EtlToDbt.Context;
using Snowflake.SnowConvert.EtlToDbt.Services;
using Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;
using Snowflake.SnowConvert.EtlToDbt.Utils;
using Snowflake.SnowConvert.EtlToDbt.Variables;
using Miberia.SnowFlake.Sql.Ast;

namespace Snowflake.SnowConvert.EtlToDbt.EtlOrchestration.OrchestratorTaskTranslators.SSIS;

public abstract class SsisExecuteOrchestratorTaskTranslatorBase<TExecuteOrchestratorTask>(IIssueCommentGenerator issueCommentGenerator,
    ISfCreateTaskEmitter createTaskEmitter, ITaskVariableWrapperService variableWrapperService,
    ISsisPackageReusabilityTracker reusabilityTracker, [Import(AllowDefault = true)] IObjectReferenceCalculator referenceCalculator = null,
    [Import(AllowDefault = true)] IMigrationDataService migrationData = null, [Import(AllowDefault = true)] IEtlOrchestrationLocation orchestrationLocation = null)
    : SsisExecutableToSfTaskTranslator<TExecuteOrchestratorTask, IOrchestratorTaskTranslationContext>(issueCommentGenerator, createTaskEmitter, variableWrapperService) 
    where TExecuteOrchestratorTask : SsisExecuteOrchestratorTask
{
    private readonly ISsisPackageReusabilityTracker reusabilityTracker = reusabilityTracker;
    private readonly IObjectReferenceCalculator referenceCalculator = referenceCalculator;
    private readonly IMigrationDataService migrationData = migrationData;
    /// <summary>
    /// Falls back to the default location when none is imported, so TaskSchema is always available
    /// to CreateExecuteTaskStatement.
    /// </summary>
    private readonly IEtlOrchestrationLocation orchestrationLocation = orchestrationLocation
                                                                       ?? EtlOrchestrationLocation.Default;

    protected sealed override IReadOnlyCollection<ISqlStatement> CreateTaskSqlStatement(TExecuteOrchestratorTask task,
        IOrchestratorTaskTranslationContext context)
    {
        // 1. Register child package lineage
        RegisterChildPackageLineage(task, context);

        // 2. Check reusability
        var isReusable = IsReferencedPackageReusable(task, context);
        // Assignments decide whether the reusable branch passes inherited_vars and whether the
        // non-reusable branch reports dropped variables.
        var hasInheritedVars = task.ParameterAssignments.Count > 0;

        // 3. Resolve the referenced package's storage scope. When the child package lives in a
        //    subfolder of the parent orchestration, both the emitted DDL name and the Execute-Task-By
        //    call must target the hierarchical (scoped) name; falling back to the file-local name
        //    only applies when the child resides in the same folder as its caller.
        var scopedChildName = ReferencedPackageScopedName(task, context);
        var orchestratorName = ReferencedObjectDdlName(task, scopedChildName);

        // 4. Build the base statement based on 4 cases
        SqlCompound routineStatement;
        var tasksToAdd = new List<ISqlStatement>();

        if (isReusable)
        {
            if (hasInheritedVars)
            {
                // Case 3 & 4: Reusable + Inherited Vars → CALL procedure with inherited_vars
                var isFirstDeclaration = !context.InheritedVarsVariableDeclared;
                var (declarationStatement, callStatement) =
                    CreateCallProcedureWithInheritedVars(task, orchestratorName, isFirstDeclaration, context);

                tasksToAdd.Add(declarationStatement);
                routineStatement = callStatement;
                // Set only after the declaration is built, so the first task emits DECLARE and
                // every later task in this context emits an assignment.
                context.InheritedVarsVariableDeclared = true;
            }
            else
            {
                // Case 1: Reusable + No inherited vars → CALL public.<procedure>()
                routineStatement = CreateCallProcedureStatement(orchestratorName);
            }
        }
        else
        {
            // Case 2: Not Reusable → Execute Task By + Delegation Issue
            routineStatement = CreateExecuteTaskStatement(orchestratorName);

            // Add EWI for non-reusable child task
            if (hasInheritedVars)
            {
                // Execute Task By takes no arguments, so parent assignments cannot reach the child
                // this way and are reported instead.
                routineStatement = AddTaskIssue(routineStatement, IssueName.SSISExecutePackageTaskContainsVariableBindings,
                    task, context);
            }
        }

        // 5. If task has unapplied property expressions, emit EWI regardless of other issues
        if (task.HasUnappliedPropertyExpressions)
        {
            // Appended independently of the inherited-variable issue, so a task can carry both.
            routineStatement = AddTaskIssue(routineStatement, IssueName.SSISExecutableContainsPropertyExpressions,
                task, context);
        }

        // 6. Allow subclasses to add task-specific issues
        routineStatement = AddTaskSpecificIssues(routineStatement, task, context);

        // 7. Add the delegation issue — but only for the non-reusable Execute Task By branch.
        //    When the child package is reusable, CALL procedure is the execution.
        var finalRoutineStatement = isReusable
            ? routineStatement
            : AddTaskIssue(routineStatement, IssueName.SSISExecutePackageTaskRunsAsync,
                task, context);
        // The routine statement is terminated here; the declaration, if any, was already added
        // ahead of it.
        tasksToAdd.Add(
            Sf.Stat((ISqlStatement)finalRoutineStatement, true));

        // 8. Prepend the block-scoped parent→child hand-off. Every Execute Package task — reusable
        //    (inherited_vars CALL) or not (Execute Task By) — needs the child's variables seeded
        //    before the child routine reads them.
        tasksToAdd.Insert(0, CreateStageParentVariableHandoffCall(
            ParentWrittenScope(context),
            ReferencedPackageScope(task, scopedChildName)));

        return tasksToAdd.AsReadOnly();
    }

    /// <summary>
    /// Hook for subclasses to add custom issues/comments to the execute-task statement.
    /// </summary>
    protected virtual TStatement AddTaskSpecificIssues<TStatement>(TStatement executeTaskStatement,
        TExecuteOrchestratorTask task, IOrchestratorTaskTranslationContext context)
        where TStatement : SqlCompound
    {
        // Default adds nothing and returns the statement unchanged.
        return executeTaskStatement;
    }

    /// <summary>
    /// Checks if the referenced package is reusable
    /// </summary>
    protected bool IsReferencedPackageReusable(TExecuteOrchestratorTask task, IOrchestratorTaskTranslationContext context)
    {
        // The package name is passed without ".dtsx" here; the tracker is queried with the path as
        // resolved from the bare name.
        var fullPath = SsisPackageIdentityKeys.ResolveReferencedPackagePath(context.OrchestrationContext?.InputFilePath, task.ReferencedPackageName);
        return reusabilityTracker.IsPackageReusable(fullPath);
    }

    /// <summary>
    /// Resolves the hierarchical scoped name (e.g. <c>subfolder/ChildPkg.dtsx</c>) of the
    /// task's referenced child package. Returns <c>null</c> when there are no
    /// package stage names available (no orchestration context) or when the child package's
    /// resolved path has no directory component — callers fall back to the file-local name
    /// in those cases.
    /// </summary>
    private static string ReferencedPackageScopedName(TExecuteOrchestratorTask task,
        IOrchestratorTaskTranslationContext context)
    {
        // Without an SSIS orchestration context or stage names, no scoped name can be computed;
        // null makes callers keep the file-local name.
        if (context.OrchestrationContext is not SsisOrchestrationConversionContext ssisContext
            || ssisContext.PackageStageNames is not { } stageNames)
        {
            return null;
        }

        // The ".dtsx" suffix is appended here, unlike in IsReferencedPackageReusable, because
        // stage names are keyed by the package file path.
        var childPath = SsisPackageIdentityKeys.ResolveReferencedPackagePath(ssisContext.InputFilePath, task.ReferencedPackageName + ".dtsx");
        // A child in the same folder as its caller has no directory component and keeps its
        // file-local name.
        if (!SsisPackageIdentityKeys.HasDirectoryComponent(childPath))
        {
            return null;
        }

        return stageNames.ScopedNameOf(childPath);
    }

    private static string ReferencedObjectDdlName(TExecuteOrchestratorTask task, string scopedChildName)
    {
        var ddlName = task.ReferencedOrchestratorDdlName;
        // A scoped name takes precedence over the task's precomputed DDL name, so that DDL and the
        // call target the same hierarchical object.
        if (scopedChildName is not null)
        {
            ddlName = SsisNameUtilities.GetFormattedSsisIdentifier(
                SsisNameUtilities.ObjectPackageName(scopedChildName));
        }

        return ddlName;
    }

    private static string ReferencedPackageScope(TExecuteOrchestratorTask task, string scopedChildName)
    {
        var scope = task.ReferencedPackageName;
        if (scopedChildName is not null)
        {
            // Must derive from the same scoped name as ReferencedObjectDdlName, so the hand-off
            // seeds the scope the child routine reads.
            scope = SsisNameUtilities.ObjectPackageName(scopedChildName);
        }

        return scope;
    }

    /// <summary>
    /// Creates CALL procedure_name(); statement for reusable packages without inherited vars.
    /// Generates:
    /// CALL public.{procedureName}();
    /// </summary>
    private static SqlCompound CreateCallProcedureStatement(string procedureName)
    {
        // Reusable packages are always called in the public schema, unlike Execute Task By, which
        // uses the configured task schema.
        var triggerProcedureName = Sql.DotName(Sql.SimpleName("public"), Sql.SimpleName(procedureName));
        var call = Sql.RoutineInvocation(triggerProcedureName,
            Sql.ArgumentList());

        return Sql.Call(call);
    }

    /// <summary>
    /// Creates CALL with inherited variables from context variables.
    /// For each parameter assignment:
    /// - If the value is a system variable, resolve it directly.
    /// - If the current package is reusable, use the host parameter.
    /// - Otherwise, read from the control-variable table.
    /// Declares and assigns the combined object once, then CALLs the task routine.
    /// </summary>
    private (ISqlStatement Declaration, SqlCompound Call) CreateCallProcedureWithInheritedVars(TExecuteOrchestratorTask task,
        string procedureName, bool isFirstDeclaration, IOrchestratorTaskTranslationContext context)
    {
        // Same public-schema target as the call without inherited vars; only the argument list
        // differs.
        var triggerProcedureName = Sql.DotName(Sql.SimpleName("public"), Sql.SimpleName(procedureName));

        // Any other context type, or a non-reusable package, reads values through the
        // control-variable table.
        var isReusablePackage = context is SsisControlFlowTaskTranslationContext { IsReusablePackage: true };
        var valueExpressions = new List<SqlExpr>();

        foreach (var assignment in task.ParameterAssignments)
        {
            var parentParameterName = assignment.Key;
            var variableName = SsisNameUtilities.ConvertBindedVariableToSnowflakeReference(assignment.Value);

            // OBJECT_CONSTRUCT takes alternating key/value arguments, so each assignment adds
            // exactly two entries: the parent parameter name, then its value.
            valueExpressions.Add(Sql.LiteralExpr(Sql.Literal(parentParameterName))); // Parent parameter name

            // Placeholder passed into TryResolveSystemVariable; the result is replaced by one of
            // the three branches below.
            SqlExpr valueExpression = Sql.LiteralExpr(SqlLiteral.Null);
            // System variables take their resolved value; otherwise a reusable package reads its
            // own host parameter, and a non-reusable one reads the control-variable table through
            // GetControlVariableUDF.
            valueExpression = TryResolveSystemVariable(variableName, task, context, valueExpression, out var defaultValueExpression, out var isThisPackageVariable)
                ? defaultValueExpression
                : isReusablePackage
                    ? Sql.HostParameterName(Sql.SingleNameExpr(variableName))
                    : CreateGetControlVariableCall(variableName, context);
            valueExpressions.Add(valueExpression);
        }

        var inheritedObjectConstructorName = Sql.SingleNameExpr("OBJECT_CONSTRUCT");
        var inheritedFunctionExpression = Sql.FunctionExpr(
            inheritedObjectConstructorName,
            Sql.ArgumentList(valueExpressions.Select(arg => Sql.Argument(arg)).ToArray()));

        // Cast to OBJECT to avoid type inference issues with NULL values
        var objectTypeName = Sf.ObjectType();
        // OBJECT_CONSTRUCT drops keys whose value is NULL, and the explicit OBJECT cast keeps the
        // declared type stable when some values are NULL.
        var castedObject = Sql.ExplicitCast(inheritedFunctionExpression, objectTypeName);

        ISqlStatement declarationStatement;
        if (isFirstDeclaration)
        {
            // DECLARE inherited_vars := CAST(OBJECT_CONSTRUCT(...) AS OBJECT);
            declarationStatement = Sql.StatementWithTermination(
                Sf.InlineDeclaration(
                    Sql.LocalVariableDeclare(
                        Sql.NameList(new SqlName[] { Sql.SimpleName("inherited_vars") }),
                        Sql.DataTypeAttribute(Sf.ObjectType()),
                        Sql.LocalVariableAssignExpression(
                            Sql.AssignEqual(Sql.AssignOperator(AssignOperators.ColonAssign)),
                            castedObject
                        )
                    )
                ), true);
        }
        else
        {
            // Later declarations reassign the existing inherited_vars instead of declaring it
            // again.
            declarationStatement = Sql.StatementWithTermination(
                Sf.Stat(Sf.AssignStat(Sql.SimpleName("inherited_vars"), castedObject),
                    false), true);
        }

        // CALL procedure_name(:inherited_vars);
        var inheritedVarsArgs = Sql.ArgumentList(
            Sql.Argument(Sql.HostParameterName(
                Sql.SingleNameExpr("inherited_vars")
                    )
                )
            );
        // The object is passed by host-parameter reference, :inherited_vars, which requires the
        // DECLARE or assignment emitted just before it.
        var callStatement = Sql.RoutineInvocation(triggerProcedureName, inheritedVarsArgs);

        return (declarationStatement, Sql.Call(callStatement));
    }

    /// <summary>
    /// Creates a compound function expression that calls public.GetControlVariableUDF(variable_name, scope)
    /// </summary>
    private static SqlExpr CreateGetControlVariableCall(string variableName, IOrchestratorTaskTranslationContext context)
    {
        // Determine scope of the variable from context variable collection
        var variableScope = GetVariableScopeFromContext(variableName, context);

        // public.GetControlVariableUDF(variable_name,scope) - compound function identifier
        var functionName = Sql.SingleNameExpr("public.GetControlVariableUDF");
        var variableNameLiteral = Sql.LiteralExpr(Sql.Literal(variableName));
        // Scope comes from the variable's definition, or the orchestrator name if none matches, so
        // the UDF looks up the right scope.
        var scopeLiteral = Sql.LiteralExpr(Sql.Literal(variableScope));
        var argumentList = Sql.ArgumentList(
            Sql.Argument(variableNameLiteral),
            Sql.Argument(scopeLiteral));
        return Sql.FunctionExpr(functionName, argumentList);
    }

    /// <summary>
    /// Gets the scope of a variable from the context's variable collection.
    /// Searches all definitions and returns the scope of the matching variable.
    /// </summary>
    private static string GetVariableScopeFromContext(string variableName, IOrchestratorTaskTranslationContext context)
    {
        if (context is IContextWithVariables variablesContext)
        {
            // Match is case-insensitive and takes the first hit, so definitions differing only in
            // case resolve to whichever comes first.
            var variableDef = variablesContext.AllDefinitions
                .FirstOrDefault(v => v.ConstantReference.Equals(variableName, StringComparison.OrdinalIgnoreCase));

            if (variableDef is not null)
            {
                return variableDef.Scope;
            }
        }

        // Fallback: if we can't determine scope, assume it's in the parent's context
        return context.OrchestratorName;
    }

    /// <summary>
    /// Returns the scope name under which the referencing package wrote its own variables into
    /// public.TASK_VARIABLES_&lt;scope&gt;. Used as the parent side of the block-scoped hand-off
    /// CALL emitted before each Execute Package routine. The parent's write scope equals the
    /// first variable's scope returned by the context, falling back to the orchestrator name
    /// when no variables exist or the scope is empty.
    /// </summary>
    private static string ParentWrittenScope(IOrchestratorTaskTranslationContext context)
    {
        if (context is IContextWithVariables variablesContext
            && variablesContext.AllDefinitions is { Count: > 0 } allDefinitions)
        {
            // Only the first definition's scope is used, as the parent's write scope; a null or
            // empty scope falls through to the orchestrator name.
            var firstScope = allDefinitions[0].Scope;
            if (!string.IsNullOrEmpty(firstScope))
            {
                return firstScope;
            }
        }

        return context.OrchestratorName;
    }

    /// <summary>
    /// Builds a statement that calls public.StageParentVariableHandoff('&lt;parent&gt;', '&lt;child&gt;'):
    /// CALL public.StageParentVariableHandoff('&lt;parent&gt;', '&lt;child&gt;');
    /// </summary>
    private static ISqlStatement CreateStageParentVariableHandoffCall(string parentScope, string childScope)
    {
        const string procedureName = "public.StageParentVariableHandoff";
        var arguments = Sql.ArgumentList(
            Sql.Argument(Sql.LiteralExpr(Sql.Literal(parentScope))),
            Sql.Argument(Sql.LiteralExpr(Sql.Literal(childScope))));
        var invocation = Sql.RoutineInvocation(Sql.SimpleName(procedureName), arguments);
        // Emitted as a complete terminated statement, unlike routine statements, which are wrapped
        // by the caller.
        return Sql.StatementWithTermination(Sql.Call(invocation), true);
    }

    /// <summary>
    /// Creates EXECUTE TASK BY to orchestrator.
    /// Generates:
    /// EXECUTE TASK {TaskSchema}.{orchestratorName};
    /// </summary>
    private SqlCompound CreateExecuteTaskStatement(string orchestratorName)
    {
        var taskName = Sql.DotName(Sql.SimpleName(orchestrationLocation.TaskSchema),
            Sql.SimpleName(orchestratorName));
        // No arguments are given to the task, which is why inherited variables need the separate
        // hand-off.
        return Sf.ExecuteTaskStatement(taskName, null);
    }

    /// <summary>
    /// Registers the child package lineage for tracking data flow.
    /// </summary>
    private void RegisterChildPackageLineage(TExecuteOrchestratorTask task, IOrchestratorTaskTranslationContext context)
    {
        // Lineage is optional: with either import absent (both default to null), nothing is
        // registered and translation continues.
        if (referenceCalculator is null || migrationData is null)
        {
            return;
        }

        var referencedPackageName = task.ReferencedPackageName;
        // A blank package name has no lineage target, so no reference is recorded.
        if (string.IsNullOrWhiteSpace(referencedPackageName))
        {
            return;
        }

        // Any failure while building or adding the reference is swallowed so conversion output is
        // unaffected.
        try
        {
            // The same lineage id fills both of its positions in the reference.
            var lineageId = context.GetLineageIdForTask(task);
            var reference = new Reference(
                this.migrationData.PartitionKey,
                LineageFileNameUtils.GetRelativeFileName(context.FileName, this.migrationData),
                "ETL PROCESS", "N/A", "N/A",
                lineageId, lineageId, "SSIS PACKAGE",
                "N/A", "N/A",
                referencedPackageName, referencedPackageName, "0",
                "EXECUTE");

            referenceCalculator.AddDirect(reference);
        }
        catch
        {
            // Lineage reference is optional and should never fail conversion.
        }
    }
}
