using System.Collections.Generic;
using Snowflake.SnowConvert.InfPc.AST;

namespace Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.Services;

/// <summary>
/// Reads Informatica session/mapping attribute overrides and resolves instance-specific
/// instance-name aliases. All methods scan the package's sessions for matching
/// attributes and return the first non-empty match.
/// </summary>
public interface IInfPcSessionLocationOverrideReader
{
    /// <summary>
    /// Each overload returns the first non-empty match across the listed instance names.
    /// </summary>
    string ReadSessionAttribute(InfPcRecordedSession session, IReadOnlyList<string> instanceNames, string attributeName);
    string ReadSessionAttribute(InfPcSession session, IReadOnlyList<string> instanceNames, string attributeName);
    string ReadMappingAttribute(InfPcMappingRecord mapping, IReadOnlyList<string> instanceNames, string attributeName);
    /// <summary>
    /// The returned names are the ones the Read methods search for.
    /// </summary>
    IReadOnlyList<string> ResolveSessionInstanceNames(InfPcMappingRecord mapping, InstanceLocationOverride instance);
}
