using JetBrains.Annotations;
using Snowflake.SnowConvert.Cli.Console.Writers;

namespace Snowflake.SnowConvert.Cli.Commands.Data;

/// <summary>
/// Machine-readable success result for `data cloud setup`.
/// </summary>
[PublicAPI]
public sealed record CloudDataSetupJsonResult(
    string ComputePool,
    string Warehouse,
    string CustomImage,
    bool DataMigrationSchemaReady,
    DataConnectionIdentity? Identity = null,
    bool ServiceCreated = false,
    bool Recreated = false,
    bool AlreadyDeployed = false,
    bool RecreateRequired = false,
    string? DeployedVersion = null,
    string? TargetVersion = null
);
