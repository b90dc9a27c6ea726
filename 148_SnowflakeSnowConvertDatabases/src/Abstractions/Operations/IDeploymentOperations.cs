using Snowflake.SnowConvert.Databases.Snowflake.Operations;
using Snowflake.SnowConvert.Databases.Abstractions;
using Snowflake.SnowConvert.Databases.Abstractions.Models;
using Snowflake.SnowConvert.Results;

namespace Snowflake.SnowConvert.Databases.Abstractions.Operations;

/// <summary>
/// Provides database deployment and container management operations.
/// Supports deploying database objects, managing database/schema contexts,
/// and creating infrastructure as needed for object conversion workflows.
/// </summary>
public interface IDeploymentOperations : IOperationsContext
{
    /// <summary>
    /// Deploys a database object with selective container creation.
    /// 
    /// NOTE: This method deploys only the specified object to optimize performance
    /// and avoid unnecessary container recreation. For complete database-wide 
    /// deployment including containers, use the DataMigrator layer instead.
    /// </summary>
    /// <param name="objectType">Type of the object to deploy (Database, Schema, Table, etc.)</param>
    /// <param name="objectDefinition">SQL DDL definition of the object to deploy</param>
    /// <param name="selectedDatabase">Target database name where the object will be deployed</param>
    Task DeployObjectAsync(TopLevelObjectType objectType, string objectDefinition, string selectedDatabase);

    /// <summary>
    /// Drops a specific database object if it exists.
    /// Used to remove previously deployed objects before redeployment or cleanup.
    /// Uses CASCADE to handle dependent objects and foreign key constraints.
    /// </summary>
    /// <param name="objectType">Type of the object to drop (Database, Schema, Table, etc.)</param>
    /// <param name="objectName">Name of the object to drop</param>
    /// <param name="selectedDatabase">Target database name where the object is located</param>
    /// <param name="argTypes">
    /// Forwarded to <see cref="global::Snowflake.SnowConvert.Databases.Abstractions.Queries.IDeploymentQueries.GetDropIfExistsQuery"/> so routines
    /// (FUNCTION/PROCEDURE) with the same name in the same schema do not derail each
    /// other. Empty/null preserves the legacy <c>DROP &lt;type&gt; IF EXISTS &lt;name&gt; CASCADE</c>
    /// shape; SQL Server's query provider currently ignores the parameter.
    /// </param>
    Task DropObjectIfExistsAsync(TopLevelObjectType objectType, string objectName, string selectedDatabase, IReadOnlyList<string>? argTypes = null);

    /// <summary>
    /// Switches the active database context for subsequent operations.
    /// Sets the context to the specified database for deployment and query operations.
    /// This affects all subsequent calls until context changes or connection closes.
    /// </summary>
    /// <param name="database">Name of the database to switch to</param>
    Task SwitchActiveDatabaseAsync(string database);

    /// <summary>
    /// Ensures that a container (database or schema) exists before deploying objects to it.
    /// This method traverses the database hierarchy to ensure proper parent containers exist.
    /// </summary>
    /// <param name="objectType">Type of the object whose containers need to be ensured</param>
    /// <param name="objectName">Name of the object for which containers should be ensured</param>
    /// <param name="selectedDatabase">Target database where containers should exist</param>
    Task EnsureContainerExistsAsync(TopLevelObjectType objectType, string objectName, string selectedDatabase);

    /// <summary>
    /// Validates a statement without executing it. Dispatches to the
    /// source dialect's own dry-run primitive — SQL Server `SET NOEXEC ON`,
    /// Snowflake `EXPLAIN USING TEXT`, BigQuery dryRun-flavored analysis,
    /// Postgres `EXPLAIN`, etc. — and hands back whatever the dialect's
    /// validator reported in a `Result`.
    ///
    /// Safety contract: implementations MUST guarantee no data is written,
    /// inserted, updated, or deleted; no DDL, table-valued function,
    /// OpenRowset, or user-defined function body is executed; no
    /// `IDENTITY` / `sequence` value is consumed; no connection-scoped
    /// session setting (`SET NOCOUNT` etc.) is left behind. Error-returning
    /// from a dialect that cannot resolve a referenced object — e.g. Postgres
    /// `ERROR relation does not exist` against a source whose schema was
    /// mirrored AFTER deploy — is the DESIRED failure signal, since that
    /// schema being absent is precisely the condition
    /// `SchemaCheckRunner`
    /// catches and the whole reason callers run this before execute.
    ///
    /// Result shape: `Result.Ok()` on a clean validate; `Result.Error(message)`
    /// with the dialect's own reason string on any failure, so the caller can
    /// branch on pass/fail without re-parsing.
    /// </summary>
    /// <param name="statement">
    /// The single DML/DDL/DQL statement to validate. For a DDL create
    /// (`CREATE PROCEDURE`, `CREATE TABLE`, ...) the expectation is that the
    /// object has ALREADY been deployed by `DeployObjectAsync` — validate
    /// answers "does the deployed object see a valid schema graph", and for
    /// source engines whose validator requires the object to exist (SQL
    /// Server via `SET NOEXEC ON`) a not-deployed-yet create is
    /// legitimately Error.
    /// </param>
    /// <param name="database">
    /// Session-level default catalog. SQL Server uses it for `USE [database]`
    /// before the SET NOEXEC ON; Snowflake uses it for
    /// `USE DATABASE [database]` before the EXPLAIN USING TEXT.
    /// </param>
    /// <param name="schema">
    /// Session-level default schema — same primitive as <paramref name="database"/>
    /// with `USE SCHEMA [schema]`.
    /// </param>
    Task<Result> ExplainAsync(string statement, string? database, string? schema);

    /// <summary>
    /// Probes the connecting principal's per-schema CREATE privileges in
    /// bulk. Returns the subset of <paramref name="privileges"/> the
    /// principal LACKS in <c>{<paramref name="database"/>}.{<paramref name="schema"/>}</c>.
    /// Empty result = every requested privilege is held.
    ///
    /// Today Snowflake-only — analysis runs ahead of the Snowflake deploy
    /// path because target DB / warehouse / pool / SPCS may not exist yet
    /// (all of which are SYSADMIN-bootstrap), so SHOW GRANTS and CREATE-on-DB
    /// checks both fail in that state. Other targets (ADLS / S3 / BigQuery /
    /// Databricks) don't have a Snowflake-style grant model and keep using
    /// the existing per-resource probes from the deploy surface.
    /// </summary>
    Task<IReadOnlyList<SnowflakePrivilegeProber.SchemaObjectPrivilege>>
        FindMissingCreatePrivilegesAsync(
            string database,
            string schema,
            IReadOnlyList<SnowflakePrivilegeProber.SchemaObjectPrivilege> privileges);

    /// <summary>
    /// Returns the connecting principal's `CURRENT_ROLE()`. Used by the
    /// diagnostic writer to populate the workspace header chip and the
    /// "Current state for &lt;role&gt;" label on the privileges tab.
    /// </summary>
    Task<string> GetCurrentRoleAsync();
}
