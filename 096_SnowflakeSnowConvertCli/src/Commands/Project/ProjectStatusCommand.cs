/*
 * Reports a project's status either as a JSON envelope result or through the console writer,
 * depending on whether the envelope is active. The command needs project metadata and a project
 * root from its base class. If the code-unit registry is not initialized, it reports empty status
 * data. Otherwise it loads all code units, summarizes unsynced changes and builds full status
 * data. If loading the units fails, the result is a failure and nothing is written.
 */
using Snowflake.SnowConvert.Cli.Console.Writers;
using Snowflake.SnowConvert.Jobs.Services.CodeRegistry;
using Snowflake.SnowConvert.CodeUnitRegistry;
using Spectre.Console;
using Spectre.Console.Cli;
using Result = Snowflake.SnowConvert.Results.Result;

namespace Snowflake.SnowConvert.Cli.Commands.Project;

public class ProjectStatusCommand : SimpleCommandBase<ProjectStatusSettings>
{
  private readonly ICodeUnitRegistryProvider _registryProvider;
  private readonly ProjectStatusWriter _writer;

  protected override string CommandName => "ProjectStatus";

  protected override bool SupportsOfflineMode => true;

  protected override SnowflakeResolutionPolicy SnowflakePolicy => SnowflakeResolutionPolicy.None;

  public ProjectStatusCommand(
    CommandDependencies dependencies,
    ICodeUnitRegistryProvider registryProvider,
    ProjectStatusWriter writer) : base(dependencies)
  {
    _registryProvider = registryProvider;
    _writer = writer;
  }

  /// <summary>
  /// QuickMode is the inverse of the Full flag, and the null-conditional leaves SourceType null
  /// when metadata is missing.
  /// </summary>
  protected override object? GetTelemetryPayloadForCompletedEvent(ProjectStatusSettings settings, Result result)
    => new { SourceType = ProjectMetadata?.SourceDialect.ToString(), QuickMode = !settings.Full };

  protected override Task<Result> ExecuteCommandAsync(
    CommandContext context,
    ProjectStatusSettings settings,
    CancellationToken cancellationToken)
  {
    // Both guards throw rather than return a failure result, so a missing project context surfaces
    // as an exception from the command.
    if (ProjectMetadata == null)
    {
      throw new InvalidOperationException("Project metadata is not available.");
    }

    if (ProjectRoot == null)
    {
      throw new InvalidOperationException("Project root is not available.");
    }

    var metadata = ProjectMetadata;
    var projectPath = ProjectRoot;

    // Checking initialization first keeps FindAll from running against a registry that does not
    // exist yet. A fresh project still reports success and shows empty status.
    if (!_registryProvider.IsRegistryInitialized(projectPath))
    {
      var emptyData = ProjectStatusAggregator.BuildEmptyRegistryStatusData(metadata, projectPath);
      if (JsonEnvelope.IsActive)
      {
        JsonEnvelope.SetResult(new ProjectStatusJsonResult(Full: settings.Full, Status: emptyData));
      }
      else
      {
        _writer.WriteStatus(emptyData, settings.Full);
      }

      return Task.FromResult(Result.Success());
    }

    // When loading fails, the provider's Error is passed straight through and neither output path
    // runs.
    var findUnitsResult = _registryProvider.FindAll(projectPath);
    if (!findUnitsResult.Ok)
    {
      return Task.FromResult(Result.Failure(findUnitsResult.Error));
    }

    // Data is assumed non-null once Ok is true.
    var codeUnits = findUnitsResult.Data!;
    var statusSummary = ProjectStatusAggregator.SummarizeUnsyncedChanges(
      _registryProvider.FindUnsyncedChanges(projectPath));
    var statusData = ProjectStatusAggregator.BuildStatusData(
      metadata,
      projectPath,
      codeUnits,
      statusSummary,
      registryInitialized: true);

    // Exactly one output is produced, either the JSON result or the console text, never both.
    if (JsonEnvelope.IsActive)
    {
      JsonEnvelope.SetResult(new ProjectStatusJsonResult(Full: settings.Full, Status: statusData));
    }
    else
    {
      _writer.WriteStatus(statusData, settings.Full);
    }
    return Task.FromResult(Result.Success());
  }
}
