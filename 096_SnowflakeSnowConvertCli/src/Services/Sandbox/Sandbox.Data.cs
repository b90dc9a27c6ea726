using System.Collections.Generic;

namespace Snowflake.SnowConvert.Cli.Services.Sandbox;

/// <summary>A single row returned by <c>SHOW SERVICES</c>, projected to the columns the UI uses.</summary>
/// <param name="Name">Service name as reported by <c>SHOW SERVICES</c>.</param>
/// <param name="Database">Owning database.</param>
/// <param name="Schema">Owning schema.</param>
/// <param name="ComputePool">Compute pool the service is attached to.</param>
/// <param name="Status">Service-level status reported by Snowflake.</param>
/// <param name="DnsName">DNS name surfaced by the service.</param>
/// <param name="Comment">Raw service-level comment, used to derive <see cref="Owned"/> and <see cref="IsContainer"/>.</param>
/// <param name="QueryWarehouse">Optional query warehouse for the service; <c>null</c> when not set.</param>
public sealed record SandboxServiceRow(
    string Name,
    string Database,
    string Schema,
    string ComputePool,
    string Status,
    string DnsName,
    string Comment,
    string? QueryWarehouse = null)
{
  /// <summary>Fully-qualified <c>database.schema.name</c> form.</summary>
  public string Fqn => $"{Database}.{Schema}.{Name}";

  /// <summary>True when <see cref="Comment"/> carries the application's ownership marker.</summary>
  public bool Owned => SandboxInstanceSql.IsOwned(Comment);

  /// <summary>True when the comment indicates a multi-container sandbox instance.</summary>
  public bool IsContainer => SandboxInstanceSql.IsContainerComment(Comment);
}

/// <summary>
/// A single row returned by <c>SHOW COMPUTE POOLS</c>, projected to the columns
/// the UI uses.
/// </summary>
/// <param name="Name">Compute-pool name as reported by <c>SHOW COMPUTE POOLS</c>.</param>
/// <param name="State">Pool-level state.</param>
/// <param name="InstanceFamily">Instance family the pool was created with.</param>
/// <param name="MinNodes">Minimum node count, or <c>null</c> when not reported.</param>
/// <param name="MaxNodes">Maximum node count, or <c>null</c> when not reported.</param>
/// <param name="Comment">Raw pool comment, used to flag pools the application owns.</param>
public sealed record SandboxPoolRow(
    string Name,
    string State,
    string InstanceFamily,
    int? MinNodes,
    int? MaxNodes,
    string Comment)
{
  /// <summary>True when <see cref="Comment"/> carries the application's ownership marker.</summary>
  public bool Owned => SandboxInstanceSql.IsOwned(Comment);
}

/// <summary>
/// A container-level status entry of a sandbox service.
/// </summary>
/// <param name="ContainerName">Container name from the service spec.</param>
/// <param name="Status">Container status.</param>
/// <param name="Message">Container-level status message.</param>
/// <param name="RestartCount">Number of container restarts, or <c>null</c> when not reported.</param>
public sealed record SandboxContainerStatus(
    string ContainerName,
    string Status,
    string Message,
    int? RestartCount);

/// <summary>
/// A combined listing entry for a sandbox instance: service-level fields, the
/// joined compute-pool details and the per-container status breakdown.
/// </summary>
/// <param name="Service">Service name as reported by Snowflake.</param>
/// <param name="Name">Service name.</param>
/// <param name="Database">Owning database.</param>
/// <param name="Schema">Owning schema.</param>
/// <param name="Role">Service role.</param>
/// <param name="Status">Service-level status.</param>
/// <param name="ComputePool">Compute pool the service is attached to.</param>
/// <param name="PoolState">Compute-pool state.</param>
/// <param name="PoolInstanceFamily">Compute-pool instance family.</param>
/// <param name="PoolMaxNodes">Compute-pool max nodes, or <c>null</c> when not reported.</param>
/// <param name="PoolOwned">True when the compute pool carries the application's ownership marker.</param>
/// <param name="PrivateDns">Private DNS name surfaced by the service.</param>
/// <param name="Owned">True when the service carries the application's ownership marker.</param>
/// <param name="Containers">Per-container status list.</param>
/// <param name="StatusError"><c>null</c> on success; otherwise the error reported while loading the status.</param>
public sealed record SandboxInstanceListEntry(
    string Service,
    string Name,
    string Database,
    string Schema,
    string Role,
    string Status,
    string ComputePool,
    string PoolState,
    string PoolInstanceFamily,
    int? PoolMaxNodes,
    bool PoolOwned,
    string PrivateDns,
    bool Owned,
    IReadOnlyList<SandboxContainerStatus> Containers,
    string? StatusError);
