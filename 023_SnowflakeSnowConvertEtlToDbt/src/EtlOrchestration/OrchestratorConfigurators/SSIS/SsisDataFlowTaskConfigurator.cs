/*
 * Builds an SsisDataPipelineTask for "Microsoft.Pipeline" executables from the name, ref ID,
 * handler tasks, property expressions and the variables the context says to restore. It does two
 * more jobs when the first ObjectData entry is a DtsxPipeline. First, it registers a read query in
 * the shared context.RowsetSourceQueries for each usable recordset destination. Second, it
 * collects the names of the property expressions that drive source components' SQL commands and
 * stores them on the task as DbtModelPropertyExpressions.
 */
using Snowflake.SnowConvert.Dtsx.AST;
using Snowflake.SnowConvert.EtlToDbt.Context;
using Snowflake.SnowConvert.EtlToDbt.DtsxSsis;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.Transformations.SsisToEtlEr;
using Snowflake.SnowConvert.EtlToDbt.Utils;
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Linq;

namespace Snowflake.SnowConvert.EtlToDbt.EtlOrchestration.OrchestratorConfigurators.SSIS;

[Export(typeof(IOrchestratorTaskConfigurator<DtsxControlFlowExecutable, SsisControlFlowDagProjectionContext>))]
public class SsisDataFlowTaskConfigurator : IOrchestratorTaskConfigurator<DtsxControlFlowExecutable, SsisControlFlowDagProjectionContext>
{
    public string TaskType => "Microsoft.Pipeline";

    public IOrchestratorTask CreateAndConfigure(DtsxControlFlowExecutable pipelineElement, SsisControlFlowDagProjectionContext context)
    {
        var taskName = pipelineElement.ObjectName.Value.AsString();
        var variablesToRead = context.GetVariablesToRestoreFromControlTable(pipelineElement);
        var eventHandlerTasks = SsisEventHandlerHelper.ConfigureEventHandlers(pipelineElement, context);
        // Writes into context.RowsetSourceQueries, so this call changes context state and not only
        // the returned task.
        RegisterRecordsetDestinations(pipelineElement, context);
        var propertyExpressions = pipelineElement.PropertyExpressions.ToPropertyExpressionDictionary();
        // A missing RefId yields the ref ID "UNKNOWN_DATA_FLOW" instead of failing.
        return new SsisDataPipelineTask(taskName, 
            pipelineElement.RefId?.Value.AsString() ?? "UNKNOWN_DATA_FLOW",
            eventHandlerTasks, 
            propertyExpressions, 
            pipelineElement.Variables.ToVariablesVsExpressionsDictionary(),
            variablesToRead,
            context.PackageName)
            {
            IsDisabled = pipelineElement.IsDisabled(),
            DbtModelPropertyExpressions = GetDbtModelPropertyExpressions(pipelineElement, propertyExpressions, context)
            };
    }

    /// <summary>
    /// Returns an empty set when there are no property expressions or no ObjectData, or when the
    /// first entry is not a DtsxPipeline. Otherwise each source component is tried against
    /// SsisSqlCommandExpressionParser. OfType drops null results from failed parses, and the hash
    /// set collapses duplicate expression names from several sources.
    /// </summary>
    private static IReadOnlySet<string> GetDbtModelPropertyExpressions(
        DtsxControlFlowExecutable pipelineElement,
        IReadOnlyDictionary<string, string> propertyExpressions,
        SsisControlFlowDagProjectionContext context)
    {
        if (propertyExpressions.Count == 0 ||
            pipelineElement.ObjectData.Count == 0 ||
            pipelineElement.ObjectData[0] is not DtsxPipeline pipeline)
        {
            return ImmutableHashSet<string>.Empty;
        }

        return pipeline.Components.Components
            .Where(SsisSourceTransformationConfigurator.IsSourceComponent)
            .Select(source => SsisSqlCommandExpressionParser.TryParse(
                source,
                propertyExpressions,
                context.AllDefinitions))
            .OfType<SsisSqlCommandExpression>()
            .Select(expression => expression.PropertyExpressionName)
            .ToImmutableHashSet();
    }

    /// <summary>
    /// Counts only components with class ID "Microsoft.RecordsetDestination" that yield a variable
    /// name and at least one column. Entries are keyed by variable name, so a later destination
    /// writing the same variable replaces the earlier one. Each entry holds a query over the
    /// package-derived table name and has no parameter bindings.
    /// </summary>
    private static void RegisterRecordsetDestinations(
        DtsxControlFlowExecutable pipelineElement,
        SsisControlFlowDagProjectionContext context)
    {
        if (pipelineElement.ObjectData.Count == 0 || pipelineElement.ObjectData[0] is not DtsxPipeline pipeline)
        {
            return;
        }

        foreach (var component in pipeline.Components.Components)
        {
            if (component.ComponentClassID.Value.AsString() != "Microsoft.RecordsetDestination")
            {
                continue;
            }

            var variableName = SsisRecordsetDestinationNames.GetVariableName(component);
            var columnNames = SsisRecordsetDestinationNames.GetColumnNames(component);

            if (variableName is null || columnNames.Count == 0)
            {
                continue;
            }

            var tableName = SsisRecordsetDestinationNames.GetTableName(context.PackageName, variableName);
            context.RowsetSourceQueries[variableName] = new RowsetSourceInfo(
                SsisRecordsetDestinationNames.BuildReadQuery(tableName, columnNames),
                Array.Empty<EtlToDbt.Variables.EtlParameterBindingReference>());
        }
    }
}
