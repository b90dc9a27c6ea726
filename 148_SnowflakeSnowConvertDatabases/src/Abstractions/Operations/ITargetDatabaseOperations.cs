using Snowflake.SnowConvert.Databases.Abstractions.Models;

namespace Snowflake.SnowConvert.Databases.Abstractions.Operations;

/// <summary>
/// Establishes connections to target Snowflake databases and provides access to deployment and migration operations.
/// This interface serves as the main entry point for deploying converted objects and managing cloud migrations.
/// </summary>
public interface ITargetDatabaseOperations : IDatabaseOperations
{
    /// <summary>
    /// Gets the deployment operations handler for deploying converted database objects,
    /// managing containers (databases/schemas), and handling default database/schema context.
    /// Provides methods to deploy objects, drop existing objects, and ensure proper object hierarchy.
    /// </summary>
    /// <returns>IDeploymentOperations implementation for Snowflake target database</returns>
    IDeploymentOperations Deployment { get; }

    /// <summary>
    /// Cloud migration handler. snow-convert-ai drives this workflow, and it may call SnowWatch as
    /// well as Snowflake. Its ids come from a separate workflows table from validation.
    /// </summary>
    ICloudDataMigrationOperations CloudDataMigration { get; }

    /// <summary>
    /// Cloud validation handler. The workflow runs entirely inside Snowflake. The pause, resume and
    /// cancel calls inherited from ICloudOperations act on validation workflows by name and resolve
    /// to the latest revalidation round.
    /// </summary>
    ICloudDataValidationOperations CloudDataValidation { get; }

    /// <summary>
    /// Gets the orchestrator-pool service operations (build-coordinator image).
    /// Use this for workflow creation, parse/convert pipeline coordination, and
    /// the orchestrator-specific network setup verbs.
    /// </summary>
    ISnowflakeOrchestratorService Orchestrator { get; }

    /// <summary>
    /// Gets the worker-pool service operations (data-migration image).
    /// Use this for the long-running data-movement service — readiness sentinel,
    /// service-name configuration, and any worker-only verbs.
    /// </summary>
    ISnowflakeWorkerService Worker { get; }

    /// <summary>
    /// Gets the diagnostics operations handler for running target-side diagnostic sequences
    /// (SPCS readiness polling, compute pool state checks, etc.).
    /// </summary>
    IDiagnosticsOperations Diagnostics { get; }

    /// <summary>
    /// Gets the source-extraction access setup operations handler. Provisions
    /// the data-humongous listener pool and source extraction objects
    /// (network rule + secret +
    /// external access integration; plus the token-authed POST egress rule for
    /// the per-sync S3 artifacts upload when <c>SourceAccessRequest.ConfigureIngressEgress</c>
    /// is set). Runs at extraction time against the live source URL/bucket.
    /// </summary>
    ISourceAccessSetup SourceAccessSetup { get; }
}
