/*
 * Holds one Openflow process group as a positional record, with its connections, controller
 * services and processors. Child groups nest through ProcessGroups, so a whole flow forms a tree
 * of these records.
 */
using System.Collections.Generic;

namespace Snowflake.SnowConvert.EtlToDbt.Openflow;

/// <summary>
/// Funnels, ports, labels and remote groups are untyped object lists. External controller service
/// references sit in a SortedDictionary, which keeps its entries ordered by key.
/// </summary>
internal sealed record OpenflowProcessGroup(
    string Comments,
    string ComponentType,
    IReadOnlyList<OpenflowConnection> Connections,
    IReadOnlyList<OpenflowControllerService> ControllerServices,
    string DefaultBackPressureDataSizeThreshold,
    int DefaultBackPressureObjectThreshold,
    string DefaultFlowFileExpiration,
    string ExecutionEngine,
    SortedDictionary<string, object?> ExternalControllerServiceReferences,
    string FlowFileConcurrency,
    string FlowFileOutboundPolicy,
    IReadOnlyList<object> Funnels,
    string Identifier,
    IReadOnlyList<object> InputPorts,
    IReadOnlyList<object> Labels,
    int MaxConcurrentTasks,
    string Name,
    IReadOnlyList<object> OutputPorts,
    string ParameterContextName,
    OpenflowPosition Position,
    IReadOnlyList<OpenflowProcessGroup> ProcessGroups,
    IReadOnlyList<OpenflowProcessor> Processors,
    IReadOnlyList<object> RemoteProcessGroups,
    string ScheduledState,
    string StatelessFlowTimeout
);
