using System.Collections.Generic;
using System.Linq;
using Miberia.Snow.Common;
using Snowflake.SnowConvert.Dtsx.AST;
using Snowflake.SnowConvert.EtlToDbt.Context;
using Snowflake.SnowConvert.EtlToDbt.DtsxSsis;

namespace Snowflake.SnowConvert.EtlToDbt.EtlOrchestration.OrchestratorConfigurators.SSIS;

/// <summary>
/// Abstract base class for SSIS ForEach Loop Container Configurators.
/// This class provides reusable defaults for ForEach container configurators.
/// Subclasses need to implement the abstract method to create their specific ForEach task types.
/// </summary>
/// <remarks>
/// This base class handles common configuration logic:
/// - Non-null PropertyExpressions (Common abstract class)
/// - Variables and VariableMappings dictionaries (Common abstract class)
/// - Manual enumerator type detection (ForEach specific)
/// - Package naming (SSIS specific)
///
/// Subclasses implement:
/// - Priority (different for each enumerator type)
/// - ShouldConfigure (enumerator type detection)
/// - CreateForEachTask (abstract customization point)
/// </remarks>
public abstract class SsisForEachLoopContainerConfiguratorBase : IOrchestratorTaskConfigurator<DtsxControlFlowExecutable, SsisControlFlowDagProjectionContext>
{
    /// <summary>
    /// Hash set of ForEach enumerator types supported by default:
    /// FileEnumerator, AdoEnumerator, and FromVariableEnumerator.
    /// </summary>
    private static readonly HashSet<ForEachEnumeratorType> SupportedEnumerators =
        new HashSet<ForEachEnumeratorType> { ForEachEnumeratorType.FileEnumerator, ForEachEnumeratorType.AdoEnumerator, ForEachEnumeratorType.FromVariableEnumerator };

    public abstract bool ShouldConfigure(DtsxControlFlowExecutable pipelineElement, SsisControlFlowDagProjectionContext context);

    /// <summary>
    /// Creates the specific ForEach task with extracted properties.
    /// This is the customization point for derived classes to create their specific ForEach task types.
    /// </summary>
    protected abstract IOrchestratorTask CreateForEachTask(
        string name,
        string refId,
        DtsxControlFlowExecutable containerAst,
        IReadOnlyDictionary<string, string> propertyExpressions,
        IReadOnlyDictionary<string, string> variables,
        IReadOnlyList<string> variableMappings,
        bool isDisabled,
        IReadOnlyList<SsisEventHandlerTask> eventHandlerTasks,
        string packageName,
        SsisControlFlowDagProjectionContext context);

    /// <summary>
    /// Subclasses raise this so they are preferred over a default-priority ForEach configurator for
    /// their enumerator type.
    /// </summary>
    public virtual PriorityLevel Priority => PriorityLevel.Default;

    public string TaskType => "STOCK:FOREACHLOOP";

    /// <summary>
    /// Creates and configures the ForEach task with common configuration logic.
    /// </summary>
    public IOrchestratorTask CreateAndConfigure(DtsxControlFlowExecutable pipelineElement, SsisControlFlowDagProjectionContext context)
    {
        // The ref id serves as both name and ref id for every ForEach task built here.
        var originalName = pipelineElement.RefId.Value.AsString();
        var isDisabled = pipelineElement.IsDisabled();
        // Enumerator expressions overwrite container expressions with the same key, so the
        // enumerator wins on a clash.
        var propertyExpressions = MergePropertyExpressions(pipelineElement);

        var variables = pipelineElement.Variables.ToVariablesVsExpressionsDictionary();
        // Mappings keep package order; blank names are dropped, duplicates are kept.
        var variableMappings = ExtractVariableMappings(pipelineElement);
        var eventHandlerTasks = SsisEventHandlerHelper.ConfigureEventHandlers(pipelineElement, context);

        return CreateForEachTask(
            originalName,
            originalName,
            pipelineElement,
            propertyExpressions,
            variables,
            variableMappings,
            isDisabled,
            eventHandlerTasks,
            context.PackageName,
            context);
    }

    /// <summary>
    /// Detects the enumerator type from the container AST.
    /// </summary>
    protected ForEachEnumeratorType DetectEnumeratorType(DtsxControlFlowExecutable pipelineElement)
    {
        // With no enumerator the type is Unknown, which no shown subclass claims.
        if (!pipelineElement.ForEachEnumerator.Any())
        {
            return ForEachEnumeratorType.Unknown;
        }

        // SSIS design-time validation enforces exactly one enumerator, so First() is sufficient
        var enumerator = pipelineElement.ForEachEnumerator.First();
        // Matching is exact and case-sensitive; any other creation name maps to Unknown.
        var creationName = enumerator.CreationName.Value.AsString();

        return creationName switch
        {
            "Microsoft.ForEachFileEnumerator" => ForEachEnumeratorType.FileEnumerator,
            "Microsoft.ForEachItemEnumerator" => ForEachEnumeratorType.ItemEnumerator,
            "Microsoft.ForEachADOEnumerator" => ForEachEnumeratorType.AdoEnumerator,
            "Microsoft.ForEachSchemaRowsetEnumerator" => ForEachEnumeratorType.AdoNetSchemaRowset,
            "Microsoft.ForEachFromVarEnumerator" => ForEachEnumeratorType.FromVariableEnumerator,
            "Microsoft.ForEachNodeListEnumerator" => ForEachEnumeratorType.NodelistEnumerator,
            "Microsoft.ForEachSMOEnumerator" => ForEachEnumeratorType.SmoEnumerator,
            "ForEachHdfsEnumerator" => ForEachEnumeratorType.HdfsFileEnumerator,
            _ => ForEachEnumeratorType.Unknown
        };
    }

    /// <summary>
    /// Determines if the enumerator type is supported by this configurator.
    /// Uses the SupportedEnumerators set for validation.
    /// </summary>
    /// <param name="enumeratorType">The detected enumerator type</param>
    /// <returns>True if this configurator supports the enumerator type</returns>
    protected virtual bool IsSupportedEnumerator(ForEachEnumeratorType enumeratorType)
    {
        return SupportedEnumerators.Contains(enumeratorType);
    }

    /// <summary>
    /// Extracts variable mappings from the ForEach container.
    /// Returns list of SSIS variable names that receive enumerated values.
    /// </summary>
    private List<string> ExtractVariableMappings(DtsxControlFlowExecutable pipelineElement)
    {
        var mappings = new List<string>();

        foreach (var mapping in pipelineElement.ForEachVariableMappings)
        {
            var variableName = mapping.VariableName.Value.AsString();
            if (!string.IsNullOrWhiteSpace(variableName))
            {
                mappings.Add(variableName);
            }
        }

        return mappings;
    }

    private IReadOnlyDictionary<string, string> MergePropertyExpressions(DtsxControlFlowExecutable pipelineElement)
    {
        var merged = new Dictionary<string, string>(pipelineElement.PropertyExpressions.ToPropertyExpressionDictionary());

        var forEachEnumerator = pipelineElement.ForEachEnumerator.FirstOrDefault();
        if (forEachEnumerator != null)
        {
            foreach (var kvp in forEachEnumerator.PropertyExpressions.ToPropertyExpressionDictionary())
            {
                merged[kvp.Key] = kvp.Value;
            }
        }

        return merged;
    }
}
