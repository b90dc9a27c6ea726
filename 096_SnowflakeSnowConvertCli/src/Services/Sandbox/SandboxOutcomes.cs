namespace Snowflake.SnowConvert.Cli.Services.Sandbox;

/// <summary>The structured result of a sandbox delete, carried up to the REPL to render.</summary>
/// <param name="Action">What was done to the sandbox.</param>
/// <param name="Service">The service that was stopped.</param>
/// <param name="Dropped">Everything that was removed, for the operator summary.</param>
/// <param name="PoolDropped">Whether the shared pool was also released.</param>
/// <param name="PoolNote">How the pool was handled.</param>
/// <param name="ProxySecretHeldBy">Other sandboxes still sharing the proxy secret, or null.</param>
/// <param name="ProxySecretNote">Status of the proxy-secret handling, or null.</param>
/// <param name="BackupSnapshotNote">Status of the backup snapshot, or null.</param>
public sealed record SandboxDeleteOutcome(
    string Action,
    string Service,
    IReadOnlyList<string> Dropped,
    bool PoolDropped,
    string PoolNote,
    IReadOnlyList<string>? ProxySecretHeldBy = null,
    string? ProxySecretNote = null,
    string? BackupSnapshotNote = null);

/// <summary>The structured result of a backup snapshot operation, carried up to the REPL to render.</summary>
/// <param name="Snapshot">The snapshot name.</param>
/// <param name="Service">The service name.</param>
/// <param name="KeptSuspended">Whether the snapshot was kept suspended.</param>
public sealed record SandboxSnapshotOutcome(string Snapshot, string Service, bool KeptSuspended);

/// <summary>One file of a sandbox request package.</summary>
/// <param name="Name">Path the file takes inside the package.</param>
/// <param name="Content">Text to store.</param>
public sealed record SandboxPackageFile(string Name, string Content);
