/*
 * Produces the SSIS task graph with package-level onPreExecute and onPostExecute handlers added
 * before handing off to the base task-graph output. The onPreExecute call is appended to the
 * context's variable statements, so the base class places it in the root task. The onPostExecute
 * handler becomes one extra task, added after the given statements and built from the leaf task
 * names. The context is changed in place, so later readers of VariableStatements see the added
 * call.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;
using Miberia.Snow.Common;
using Snowflake.Etl.AST;
using Snowflake.SnowConvert.Dtsx.AST;
using Snowflake.SnowConvert.EtlToDbt.Context;
using Snowflake.SnowConvert.EtlToDbt.Services;
using Snowflake.SnowConvert.EtlToDbt.EtlOrchestration.OrchestratorMappers;
using Snowflake.SnowConvert.EtlToDbt.Utils;
using Miberia.AnsiSql.AST;

namespace Snowflake.SnowConvert.EtlToDbt.EtlOrchestration.OrchestratorMappers;

[Export("SsisToDbt", typeof(IEtlOrchestratorMapper))]
public class SsisControlFlowMapper : EtlOrchestratorToTaskGraphMapper
{
    /// <summary>
    /// Supplies the task schema used to qualify the root task reference.
    /// </summary>
    private readonly IEtlOrchestrationLocation orchestrationLocation;

    [ImportingConstructor]
    public SsisControlFlowMapper(
        IPrettyPrinterService prettyPrinterService,
        [Import("SsisToDbt")] Utils.ISfCreateTaskEmitter createTaskEmitter,
        IIssueCommentGenerator issueCommentGenerator,
        [Import(AllowDefault = true)] IEtlOrchestrationLocation? orchestrationLocation = null) : base(prettyPrinterService, createTaskEmitter, issueCommentGenerator)
    {
        // When MEF finds no exported location (AllowDefault), EtlOrchestrationLocation.Default is
        // used.
        this.orchestrationLocation = orchestrationLocation ?? EtlOrchestrationLocation.Default;
    }

    public override string GetSnowflakeSqlOrchestrator(
        IEtlOrchestrator orchestrator,
        IEnumerable<ISqlStatement> statements,
        IOrchestrationConversionContext conversionContext,
        OrchestrationConversionDetails conversionDetails)
    {
        // Append the package onPreExecute call (if the package defines one) after the
        // variable statements so it runs inside the root task.
        if (conversionContext is SsisOrchestrationConversionContext ssisContext
            && !string.IsNullOrEmpty(ssisContext.PackageOnPreExecuteProcedureName))
        {
            // A null list is spread as empty, and the call is placed after every existing variable
            // statement.
            conversionContext.VariableStatements =
            [
                ..conversionContext.VariableStatements ?? Array.Empty<ISqlStatement>(),
                SsisPackageEventHandlerSql.CreateCall(
                    ssisContext.PackageOnPreExecuteProcedureName,
                    ssisContext.PackageObjectName,
                    ssisContext.PackageDtsId)
            ];
        }

        // Checked independently of the onPreExecute case, so either handler can be present without
        // the other.
        if (conversionContext is SsisOrchestrationConversionContext packageContext
            && !string.IsNullOrEmpty(packageContext.PackageOnPostExecuteProcedureName))
        {
            // Copied to a list so the extra task can be added without touching the caller's
            // sequence.
            var taskStatements = statements.ToList();
            var rootTaskName = SsisNameUtilities.GetFormattedSsisIdentifier(conversionContext.GetRootTaskName());
            // Schema-qualified root task reference; for a task schema "etl" and root name "pkg" it
            // becomes "etl.pkg".
            var rootTaskRef = $"{orchestrationLocation.TaskSchema}.{rootTaskName}";
            // LeafTaskNames is evaluated before Add runs, so the new task is not counted among the
            // leaves; its name is the root name plus "_onpostexecute".
            taskStatements.Add(SsisPackageEventHandlerSql.CreatePackageOnPostExecuteTask(
                packageContext.PackageOnPostExecuteProcedureName,
                packageContext.PackageObjectName,
                packageContext.PackageDtsId,
                rootTaskName + "_onpostexecute",
                SsisPackageEventHandlerSql.LeafTaskNames(taskStatements, rootTaskRef),
                orchestrationLocation));
            return base.GetSnowflakeSqlOrchestrator(orchestrator, taskStatements, conversionContext, conversionDetails);
        }
        // Without an onPostExecute handler the original statements are passed through untouched.
        return base.GetSnowflakeSqlOrchestrator(orchestrator, statements, conversionContext, conversionDetails);
    }
}
