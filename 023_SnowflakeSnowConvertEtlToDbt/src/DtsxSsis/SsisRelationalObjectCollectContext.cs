/*
 * Carries the package path, data flow, executable id, connection service and dialect shared by
 * every collector handler.
 */
using Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;

namespace Snowflake.SnowConvert.EtlToDbt.DtsxSsis;

public sealed record SsisRelationalObjectCollectContext(
    string PackagePath,
    string DataFlowName,
    string ExecutableDtsId,
    ISsisConnectionManagerService ConnectionManagerService,
    string? SourceDialect);
