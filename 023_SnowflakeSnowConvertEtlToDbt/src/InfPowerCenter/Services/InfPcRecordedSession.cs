/*
 * Holds one recorded session as the registry stores and returns it.
 */
using System.Collections.Generic;

namespace Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.Services
{
    /// <summary>
    /// A true flag makes the registry refuse both plan kinds for this mapping.
    /// </summary>
    public sealed record InfPcRecordedSession(
        string SessionName,
        string WorkflowName,
        string MappingName,
        IReadOnlyDictionary<string, string> SessionAttributes,
        IReadOnlyList<InfPcRecordedSessionInstance> TransformationInstances,
        IReadOnlyList<InfPcRecordedSessionExtension> Extensions,
        bool HasUnsupportedDirectCopySideEffects = false);
}
