/*
 * Contract for deploying converted ETL output to Snowflake: running orchestration SQL files,
 * deploying dbt projects, listing and activating tasks, running ad-hoc queries, and deploying and
 * then calling a procedure. Each operation takes a connection, a database and a schema. Outcomes
 * come back as Results, except for ResolveDeploymentLocationAsync, which returns a
 * DeploymentLocation directly and takes no cancellation token.
 */
using Snowflake.SnowConvert.Jobs.Orchestrators.CodeDeployment.Models;
using Snowflake.SnowConvert.Results;

namespace Snowflake.SnowConvert.Jobs.Orchestrators.CodeDeployment;

/// <summary>
/// Executes SQL files and dbt projects against Snowflake for the custom ETL deployment path.
/// </summary>
public interface IEtlDeploymentExecutor
{
    /// <summary>
    /// Deploys one orchestration SQL file. The single dbt project rename, the rename map and the
    /// warehouse are all optional and default to null.
    /// </summary>
    Task<Result> DeployOrchestrationSqlAsync(string connection, string database, string schema, string filePath, CancellationToken cancellationToken, string? dbtProjectRename = null, string? warehouse = null, IReadOnlyDictionary<string, string>? dbtProjectRenames = null);

    /// <summary>
    /// Returns a list of Results instead of a single one, so each outcome can be inspected on its
    /// own.
    /// </summary>
    Task<IReadOnlyList<Result>> DeployOrchestrationSqlFilesAsync(string connection, string database, string schema, IReadOnlyList<string> filePaths, CancellationToken cancellationToken, string? warehouse = null);

    Task<Result> DeployDbtProjectAsync(string connection, string database, string schema, string projectName, string projectDir, CancellationToken cancellationToken);

    /// <summary>
    /// Overload that adds an explicit compileCheck flag.
    /// </summary>
    Task<Result> DeployDbtProjectAsync(string connection, string database, string schema, string projectName, string projectDir, bool compileCheck, CancellationToken cancellationToken);

    /// <summary>
    /// Resolves the name under which the dbt project in projectDir is deployed, given a fallback
    /// name.
    /// </summary>
    Task<Result<string>> ResolveDbtProjectDeployNameAsync(string projectDir, string fallbackName, CancellationToken cancellationToken);

    Task<Result<IReadOnlyList<TaskNode>>> ListTasksAsync(string connection, string database, CancellationToken cancellationToken);

    Task<Result<TaskActivationResult>> ActivateOrReportTasksAsync(string connection, string database, string schema, bool activate, CancellationToken cancellationToken);

    Task<DeploymentLocation> ResolveDeploymentLocationAsync(string connection, string database, string schema);

    /// <summary>
    /// Executes an arbitrary SQL snippet against Snowflake and returns each row as a
    /// column-name → value dictionary.
    /// </summary>
    Task<Result<IReadOnlyList<IReadOnlyDictionary<string, string>>>> ExecuteQueryAsync(
        string connection,
        string database,
        string schema,
        string sql,
        CancellationToken cancellationToken);

    Task<Result<ProcCallResult>> DeployProcedureAndCallAsync(
        string connection,
        string database,
        string schema,
        string procedureFilePath,
        string callSql,
        CancellationToken cancellationToken);
}
