/*
 * Holds one processor's settings, relationships, bundle, position, style and properties as a
 * single immutable record with no behavior of its own.
 */
using System.Collections.Generic;

namespace Snowflake.SnowConvert.EtlToDbt.Openflow;

/// <summary>
/// Record equality compares the list and dictionary members by reference, not by contents; the
/// three sorted dictionaries enumerate their entries in key order.
/// </summary>
internal sealed record OpenflowProcessor(
    IReadOnlyList<string> AutoTerminatedRelationships,
    string BackoffMechanism,
    string BulletinLevel,
    OpenflowBundle Bundle,
    string Comments,
    string ComponentType,
    int ConcurrentlySchedulableTaskCount,
    string ExecutionNode,
    string GroupIdentifier,
    string Identifier,
    string MaxBackoffPeriod,
    string Name,
    string PenaltyDuration,
    OpenflowPosition Position,
    SortedDictionary<string, string> Properties,
    SortedDictionary<string, OpenflowPropertyDescriptor> PropertyDescriptors,
    IReadOnlyList<string> RetriedRelationships,
    int RetryCount,
    int RunDurationMillis,
    string ScheduledState,
    string SchedulingPeriod,
    string SchedulingStrategy,
    SortedDictionary<string, string> Style,
    string Type,
    string YieldDuration);
