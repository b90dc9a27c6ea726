using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.Jobs.Services.Project;

namespace Snowflake.SnowConvert.Jobs.Services.Data;

/// <summary>
/// Reads the loader warehouse from the project containing the current directory, so the orchestrator
/// runs its loads on it instead of falling back to the session default.
/// </summary>
public sealed class ProjectIngestWarehouseSource
    : Snowflake.SnowConvert.Databases.Abstractions.Operations.IOrchestratorIngestWarehouseSource
{
    private IProjectService _projectService;
    private ILogger<ProjectIngestWarehouseSource> _logger;

    public ProjectIngestWarehouseSource(
        IProjectService projectService,
        ILogger<ProjectIngestWarehouseSource> logger
    )
    {
        _projectService = projectService;
        _logger = logger;
    }

    /// <inheritdoc />
    public string? Resolve()
    {
        // No project above the current directory means no warehouse to pin, and that is not
        // logged.
        string? root = _projectService.FindProjectRoot();
        if (root == null)
        {
            return null;
        }

        Snowflake.SnowConvert.Results.Result<Project.Models.ProjectMetadata> result = _projectService.LoadProjectMetadata(root);
        // Both a failed load and a successful load with no data count as unreadable.
        if (!result.Ok || result.Data == null)
        {
            // Rare: the directory holds a project file yet it does not parse.
            _logger.LogWarning(
                "Project at {Root} could not be read; the orchestrator runs its loads on the session warehouse. Reason: {Reason}",
                root,
                result.Error?.Message ?? "unknown"
            );
            return null;
        }

        string? warehouse = result.Data.SnowflakeIngestWarehouse;
        // A blank entry counts as unset; a name is trimmed so stray spaces in the project file do
        // not reach the session.
        return string.IsNullOrWhiteSpace(warehouse) ? null : warehouse.Trim();
    }
}
