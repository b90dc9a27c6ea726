/*
 * Builds an SSIS package as a stored procedure, adding package event handler calls and OnError
 * wrapping inside the body. The procedure name is the package segment of a scoped package name, or
 * the orchestrator's own name otherwise. BuildProcedureBody splits the body back into the leading
 * variable statements and the task statements. It puts the onPreExecute call between the two
 * groups and, when the package-level scope wraps with OnError, wraps the tasks and follows them
 * with the onPostExecute call. AddConversionIssues adds a single not-convertible validation error
 * named after the package's RefId.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Snowflake.Etl.AST;
using Snowflake.SnowConvert.Dtsx.AST;
using Snowflake.SnowConvert.EtlToDbt.Context;
using Snowflake.SnowConvert.EtlToDbt.EtlOrchestration.OrchestratorMappers;
using Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;
using Snowflake.SnowConvert.EtlToDbt.Utils;

namespace Snowflake.SnowConvert.EtlToDbt.EtlOrchestration.OrchestratorMappers;

[Export("SsisToDbt", typeof(IEtlOrchestratorMapper))]
public class SsisControlFlowToProcedureMapper : EtlOrchestratorToProcedureMapper
{

    [ImportingConstructor]
    public SsisControlFlowToProcedureMapper(
        IPrettyPrinterService prettyPrinterService,
        Services.Interfaces.ISfCreateProcedureEmitter procedureEmitter,
        IIssueCommentGenerator issueCommentGenerator) : base(prettyPrinterService, procedureEmitter, issueCommentGenerator)
    {
    }

    /// <summary>
    /// With a scoped package name only its package segment is formatted; otherwise the
    /// orchestrator's name is used.
    /// </summary>
    protected override string GetProcedureName(
        IEtlOrchestrator orchestrator,
        IOrchestrationConversionContext conversionContext) =>
        // For scoped packages, use only the package segment of the scoped name.
        conversionContext is SsisOrchestrationConversionContext sscc && sscc.ScopedPackageName is { } scopedPackage
            ? SsisNameUtilities.GetFormattedSsisIdentifier(SsisNameUtilities.ObjectPackageName(scopedPackage))
            : SsisNameUtilities.GetFormattedSsisIdentifier(orchestrator.GetName());

    protected override ISqlStatement BuildProcedureBody(
        List<ISqlStatement> procedureBodyStatements,
        IOrchestrationConversionContext conversionContext)
    {
        // Non-SSIS contexts get the base layout: one compound statement of all body statements.
        if (conversionContext is not SsisOrchestrationConversionContext packageContext)
            return base.BuildProcedureBody(procedureBodyStatements, conversionContext);

        // The variable statements lead the body; the package handlers apply to the task statements.
        var variableCount = Math.Min(
            conversionContext.VariableStatements?.Count() ?? 0,
            procedureBodyStatements.Count);
        // Math.Min keeps the split in range; with 3 variable statements and 10 body statements,
        // the first 3 are variables and the other 7 are tasks.
        var preExecuteStatements = procedureBodyStatements.Take(variableCount).ToList();
        var taskStatements = procedureBodyStatements.Skip(variableCount).ToList();

        // Emit onPreExecute right before the first task so the handler runs ahead of all tasks.
        if (!string.IsNullOrEmpty(packageContext.PackageOnPreExecuteProcedureName))
        {
            // The call goes after the variables and before the first task.
            preExecuteStatements.Add(Utils.SsisPackageEventHandlerSql.CreateCall(
                packageContext.PackageOnPreExecuteProcedureName,
                packageContext.PackageObjectName,
                packageContext.PackageDtsId));
        }

        // The package-level scope is the first scope that starts the body and has no task
        // attached; null when none matches.
        var wrapper = packageContext.ExecutableScopes.FirstOrDefault(scope =>
            scope.StartsBody && scope.Task == null);
        // Wrap the task statements with the package OnError handler.
        // Emit onPostExecute right after the wrapped tasks.
        if (wrapper != null && wrapper.WrapsWithOnError)
        {
            // Only in this branch is the onPostExecute call added, after the wrapped task
            // statements.
            preExecuteStatements.AddRange(
                SsisOnErrorHandlerWrapper.Wrap(packageContext, wrapper, taskStatements));
            if (!string.IsNullOrEmpty(packageContext.PackageOnPostExecuteProcedureName))
            {
                preExecuteStatements.Add(Utils.SsisPackageEventHandlerSql.CreateCall(
                    packageContext.PackageOnPostExecuteProcedureName,
                    packageContext.PackageObjectName,
                    packageContext.PackageDtsId));
            }
        }
        else
        {
            // Without an OnError wrapper the tasks are added unwrapped and no onPostExecute call
            // is emitted.
            preExecuteStatements.AddRange(taskStatements);
        }

        return Sql.CompoundStat(preExecuteStatements);
    }

    protected override ISqlStatement AddConversionIssues(
        ISqlStatement procedure,
        IEtlOrchestrator orchestrator,
        IOrchestrationConversionContext conversionContext,
        OrchestrationConversionDetails conversionDetails)
    {
        // A DtsxExecutable is named by its RefId; any other orchestrator falls back to "Package".
        var packageName = orchestrator is DtsxExecutable executable
            ? executable.RefId.Value.AsString()
            : "Package";
        // The same validation error issue is added on every call, whatever the conversion details
        // contain.
        return AddIssueToOrchestrator(
            packageName,
            procedure,
            IssueName.SsisControlFlowPackageNotConvertibleValidationError,
            conversionDetails);
    }
}
