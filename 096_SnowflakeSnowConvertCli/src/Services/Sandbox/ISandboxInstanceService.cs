/*
 * Async contract for the sandbox instance lifecycle in Snowflake, covering catalog image lookup,
 * creating, listing, pausing and deleting instances, snapshot handling, and running queries,
 * probes or packaging on an instance. Every call takes Snowflake credentials and a cancellation
 * token and returns a Result, so failures come back as values rather than exceptions. Most calls
 * take a nullable database and schema, and instance operations address the target by name.
 */
using Snowflake.SnowConvert.Jobs.Services.Credentials.Models;
using Snowflake.SnowConvert.Results;

namespace Snowflake.SnowConvert.Cli.Services.Sandbox;

/// <summary>
/// Manages sandbox instances and their snapshots.
/// </summary>
public interface ISandboxInstanceService
{
    /// <summary>
    /// Looks up a catalog image by base name; database and schema may be null.
    /// </summary>
    Task<Result<SandboxCatalogImage>> ResolveCatalogImageAsync(
        BaseSnowflakeCredentials credentials,
        string baseName,
        string? database,
        string? schema,
        CancellationToken cancellationToken);

    /// <summary>
    /// All creation parameters travel in the request object.
    /// </summary>
    Task<Result<SandboxCreateOutcome>> CreateAsync(
        BaseSnowflakeCredentials credentials,
        SandboxInstanceCreateRequest request,
        CancellationToken cancellationToken);

    /// <summary>
    /// The filter object selects which instances come back as a read-only list.
    /// </summary>
    Task<Result<IReadOnlyList<SandboxInstanceListEntry>>> ListAsync(
        BaseSnowflakeCredentials credentials,
        SandboxInstanceListFilter filter,
        CancellationToken cancellationToken);

    /// <summary>
    /// Addresses one instance by name within the optional database and schema.
    /// </summary>
    Task<Result<SandboxPauseOutcome>> PauseAsync(
        BaseSnowflakeCredentials credentials,
        string? database,
        string? schema,
        string name,
        CancellationToken cancellationToken);

    /// <summary>
    /// Same addressing as PauseAsync, returning a delete-specific outcome.
    /// </summary>
    Task<Result<SandboxDeleteOutcome>> DeleteAsync(
        BaseSnowflakeCredentials credentials,
        string? database,
        string? schema,
        string name,
        CancellationToken cancellationToken);

    /// <summary>
    /// Takes both the instance name and the snapshot name, plus the keepSuspended flag.
    /// </summary>
    Task<Result<SandboxSnapshotOutcome>> CreateSnapshotAsync(
        BaseSnowflakeCredentials credentials,
        string? database,
        string? schema,
        string name,
        string snapshot,
        bool keepSuspended,
        CancellationToken cancellationToken);

    /// <summary>
    /// Takes no instance name, so the listing is scoped only by database and schema.
    /// </summary>
    Task<Result<IReadOnlyList<string>>> ListSnapshotsAsync(
        BaseSnowflakeCredentials credentials,
        string? database,
        string? schema,
        CancellationToken cancellationToken);

    /// <summary>
    /// Drops a snapshot by name; the bare Result carries success or failure with no payload.
    /// </summary>
    Task<Result> DropSnapshotAsync(
        BaseSnowflakeCredentials credentials,
        string? database,
        string? schema,
        string snapshot,
        CancellationToken cancellationToken);

    /// <summary>
    /// Runs the sql text on the named instance with the given engine; recordRoot is optional.
    /// </summary>
    Task<Result<SandboxQueryOutcome>> QueryAsync(
        BaseSnowflakeCredentials credentials,
        string? database,
        string? schema,
        string name,
        string engine,
        string sql,
        string? recordRoot,
        CancellationToken cancellationToken);

    /// <summary>
    /// Same shape as QueryAsync without SQL text, returning the same outcome type.
    /// </summary>
    Task<Result<SandboxQueryOutcome>> ProbeAsync(
        BaseSnowflakeCredentials credentials,
        string? database,
        string? schema,
        string name,
        string engine,
        string? recordRoot,
        CancellationToken cancellationToken);

    /// <summary>
    /// Like QueryAsync, but a package request takes the place of the SQL text.
    /// </summary>
    Task<Result<SandboxQueryOutcome>> PackageAsync(
        BaseSnowflakeCredentials credentials,
        string? database,
        string? schema,
        string name,
        string engine,
        SandboxPackageRequest request,
        string? recordRoot,
        CancellationToken cancellationToken);
}
