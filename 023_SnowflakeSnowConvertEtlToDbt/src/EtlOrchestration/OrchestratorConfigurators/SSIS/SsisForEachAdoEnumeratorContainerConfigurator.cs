/*
 * Configures For Each Loop containers that use the ADO enumerator. `ShouldConfigure` claims a
 * container only when its detected enumerator type is ADO, and the base class then calls
 * `CreateForEachTask` with the already extracted name, expressions, variables, mappings and event
 * handlers. The task reads the source variable and enumeration type from the first enumerator's
 * ADO element. It looks the variable up in the rowset source queries registered in the context,
 * which supplies the SQL text, its parameter bindings and whether that SQL is already Snowflake
 * SQL.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Miberia.Snow.Common;
using Snowflake.SnowConvert.Dtsx.AST;
using Snowflake.SnowConvert.EtlToDbt.Context;

namespace Snowflake.SnowConvert.EtlToDbt.EtlOrchestration.OrchestratorConfigurators.SSIS;

[Export(typeof(IOrchestratorTaskConfigurator<DtsxControlFlowExecutable, SsisControlFlowDagProjectionContext>))]
public class SsisForEachAdoEnumeratorContainerConfigurator : SsisForEachLoopContainerConfiguratorBase
{
    [ImportingConstructor]
    public SsisForEachAdoEnumeratorContainerConfigurator()
        : base() { }

    public override PriorityLevel Priority => PriorityLevel.EtlDerivedConfigurator;

    /// <summary>
    /// Every other enumerator type is left to other configurators.
    /// </summary>
    public override bool ShouldConfigure(
        DtsxControlFlowExecutable pipelineElement,
        SsisControlFlowDagProjectionContext context
    ) => DetectEnumeratorType(pipelineElement) == ForEachEnumeratorType.AdoEnumerator;

    protected override IOrchestratorTask CreateForEachTask(
        string name,
        string refId,
        DtsxControlFlowExecutable containerAst,
        IReadOnlyDictionary<string, string> propertyExpressions,
        IReadOnlyDictionary<string, string> variables,
        IReadOnlyList<string> variableMappings,
        bool isDisabled,
        IReadOnlyList<SsisEventHandlerTask> eventHandlerTasks,
        string packageName,
        SsisControlFlowDagProjectionContext context
    )
    {
        var (sourceVar, enumType) = ExtractAdoEnumeratorProperties(containerAst);

        string sourceQuery = null;
        IReadOnlyList<EtlToDbt.Variables.EtlParameterBindingReference> parameterBindings = null;
        bool sourceIsSnowflakeSql = false;
        // Without a source variable, or when that variable has no registered rowset query, the
        // query and bindings stay null and the Snowflake SQL flag stays false.
        if (
            !string.IsNullOrWhiteSpace(sourceVar)
            && context.RowsetSourceQueries.TryGetValue(sourceVar, out Context.RowsetSourceInfo sourceInfo)
        )
        {
            sourceQuery = sourceInfo.SqlCommand;
            parameterBindings = sourceInfo.ParameterBindings;
            sourceIsSnowflakeSql = sourceInfo.IsSnowflakeSql;
        }

        var task = new SsisForEachAdoEnumeratorContainerTask(
            name: name,
            refId: refId,
            innerExecutable: containerAst,
            propertyExpressions: propertyExpressions,
            variables: variables,
            variableMappings: variableMappings,
            sourceVariableValue: sourceVar,
            enumType: enumType,
            sourceQuery: sourceQuery,
            parameterBindings: parameterBindings,
            packageName: packageName,
            isDisabled: isDisabled,
            eventHandlerTasks: eventHandlerTasks
        )
        {
            SourceQueryIsSnowflakeSql = sourceIsSnowflakeSql,
        };

        return task;
    }

    /// <summary>
    /// Extracts the source variable and the enumeration type from the ADO element of the
    /// container's first for-each enumerator; both are empty when there is no such element.
    /// </summary>
    private (string sourceVariable, string enumType) ExtractAdoEnumeratorProperties(
        DtsxControlFlowExecutable pipelineElement
    )
    {
        // Only the first for-each enumerator of the container is read.
        var feeEnum = pipelineElement.ForEachEnumerator.FirstOrDefault();
        if (feeEnum is null)
            return (string.Empty, string.Empty);

        // ObjectData.ForeachElement is Option<DtsxBaseForEachEnumeratorObjectDataElement>
        // Only get ADO-specific element if it exists
        var foreachElement = feeEnum.ObjectData.ForeachElement;
        // An element of any other enumerator kind gives the same empty pair as a missing one.
        if (!foreachElement.HasValue || foreachElement.Value is not DtsxFeeAdo adoElement)
            return (string.Empty, string.Empty);

        // Null attribute values become empty strings, so callers never get null from this method.
        var sourceVariable = adoElement.VarName.Value.AsString() ?? string.Empty;
        var enumType = adoElement.EnumType.Value.AsString() ?? string.Empty;

        return (sourceVariable, enumType);
    }
}
