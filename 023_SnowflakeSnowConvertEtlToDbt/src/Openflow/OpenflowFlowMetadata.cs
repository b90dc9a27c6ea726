/*
 * Immutable positional record holding a flow's identifier, name, description, timestamps and
 * version count.
 */
namespace Snowflake.SnowConvert.EtlToDbt.Openflow;

internal sealed record OpenflowFlowMetadata(
    long CreatedTimestamp,
    string Description,
    string Identifier,
    long LastModifiedTimestamp,
    string Name,
    int VersionCount);
