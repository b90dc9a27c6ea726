namespace Snowflake.SnowConvert.Cli.Services.Sandbox;

/// <summary>
/// What <c>scai sandbox ls</c> should list. <paramref name="Name"/> pins a single
/// sandbox (by full name), <paramref name="ComputePool"/> filters on the pool's
/// name, and <paramref name="All"/> shows every sandbox regardless of creator.
/// Empty/null options are "unconstrained".
/// </summary>
public sealed record SandboxInstanceListFilter(string? Name, string? ComputePool, bool All);

/// <summary>
/// What <c>scai sandbox create</c> did, after the client-side work.
/// <see cref="PoolCreated"/> tells whether a compute pool was created for the request.
/// </summary>
public sealed record SandboxCreateOutcome(
    string Action,
    string Service,
    string Name,
    string Database,
    string Schema,
    string ComputePool,
    bool PoolCreated,
    string InstanceFamily,
    bool Kvm,
    string Network,
    string Image,
    string BridgeService,
    string? BridgeStage,
    string BridgeJobs,
    string BridgeWarehouse,
    string? PrivateDns,
    string SqlSecret,
    string? ProxySecret,
    string SqlUser,
    string Type = "windows-ssis",
    int Port = 1433,
    string? DatabaseService = null);

/// <summary>
/// What <c>scai sandbox pause</c> ("stop") did: the client-side work only.
/// <see cref="PoolSuspended"/> tells whether the compute pool was suspended;
/// <see cref="PoolNote"/> explains why when it was not.
/// </summary>
public sealed record SandboxPauseOutcome(
    string Service,
    string BridgeService,
    string ComputePool,
    bool PoolSuspended,
    string? PoolNote);
