/*
 * Groups one flow version's metadata, root process group, and services, providers and parameter
 * contexts into one record.
 */
using System.Collections.Generic;
using System.Collections.Immutable;

namespace Snowflake.SnowConvert.EtlToDbt.Openflow;

/// <summary>
/// SortedDictionary keeps entries ordered by key, so enumeration order does not depend on insertion
/// order.
/// </summary>
internal sealed record OpenflowVersionedFlowSnapshot(
    SortedDictionary<string, object> ExternalControllerServices,
    OpenflowFlowMetadata Flow,
    OpenflowProcessGroup FlowContents,
    string FlowEncodingVersion,
    bool Latest,
    SortedDictionary<string, object> ParameterProviders,
    SortedDictionary<string, OpenflowParameterContext> ParameterContexts);
