/*
 * Supplies the data-validation specifics for the shared data start command base: the supported
 * source dialects, error codes, default config path and telemetry job type. CallGenerator produces
 * a validation config file from project metadata through the injected generator and returns its
 * path. RunWorkflowAsync passes the mapped workflow settings to the data-validation workflow
 * command.
 */
using System.Collections.Generic;
using System.IO.Abstractions;
using System.Threading;
using System.Threading.Tasks;
using Spectre.Console;
using Spectre.Console.Cli;
using Snowflake.SnowConvert.Cli.Commands.Data.Workflow;
using Snowflake.SnowConvert.Cli.Commands.Data.Doctor;
using Snowflake.SnowConvert.Cli.Infrastructure.Constants;
using Snowflake.SnowConvert.Cli.Services.Updates;
using Snowflake.SnowConvert.Core.FeatureGating;
using Snowflake.SnowConvert.Jobs.Services.Data;
using Snowflake.SnowConvert.Databases.Factory;

namespace Snowflake.SnowConvert.Cli.Commands.Data.Execution;

/// <summary>
/// Constructs and uses the DataValidateStart command.
/// </summary>
public class DataValidateStartCommand : DataStartCommandBase<
    DataValidateStartSettings,
    Snowflake.SnowConvert.Databases.Abstractions.Models.CloudDataValidation.CloudDataValidationConfigDto>
{
    /// <summary>
    /// Config generator used only by CallGenerator.
    /// </summary>
    private readonly IDataValidationConfigGenerator _generator;
    /// <summary>
    /// Workflow command that RunWorkflowAsync hands the mapped settings to.
    /// </summary>
    private readonly CreateDataValidationWorkflowCommand _workflowCommand;

    /// <summary>
    /// Takes the base-class services first and passes them straight to the base; the last two
    /// parameters are the only ones this class keeps.
    /// </summary>
    public DataValidateStartCommand(
        CommandDependencies dependencies,
        IDewService dewService,
        IOrchestratorService orchestratorService,
        IDataEnvironmentSetupService environmentSetupService,
        IDatabaseOperationsFactory databaseOperationsFactory,
        IDoctorResultWriter doctorWriter,
        IFeatureGate featureGate,
        IAutoUpdatePolicy autoUpdatePolicy,
        IFileSystem fileSystem,
        IDataValidationConfigGenerator generator,
        CreateDataValidationWorkflowCommand workflowCommand)
        : base(dependencies, dewService, orchestratorService, environmentSetupService, databaseOperationsFactory, doctorWriter, featureGate, autoUpdatePolicy, fileSystem)
    {
        _generator = generator;
        _workflowCommand = workflowCommand;
    }

    protected override string CommandName => "DataValidateStart";
    /// <summary>
    /// The dialect set and its display string both come from DatabaseCapabilities, so they stay in
    /// step when that list changes.
    /// </summary>
    protected override System.Collections.Generic.IReadOnlySet<Snowflake.SnowConvert.Databases.Abstractions.SourceDialect> SupportedLanguages => Snowflake.SnowConvert.Databases.Abstractions.DatabaseCapabilities.DataValidationDialects;
    protected override string SupportedLanguagesDisplayString => Snowflake.SnowConvert.Databases.Abstractions.DatabaseCapabilities.DataValidationDialectsDisplayString;
    /// <summary>
    /// Only the code strings are given here; how the base reports them is decided there.
    /// </summary>
    protected override string UnsupportedLanguageError => "CDV0010";
    protected override string PreflightUnsupportedError => "CDV0017";

    /// <summary>
    /// Adapts the common start settings into the workflow settings.
    /// </summary>
    internal static CreateWorkflowCommandSettings<Snowflake.SnowConvert.Databases.Abstractions.Models.CloudDataValidation.CloudDataValidationConfigDto> MapToFullSettings(DataValidateStartSettings source) =>
        BuildLocalRunWorkflowSettings(source);

    /// <summary>
    /// Uses the same constant as the initializer of DataValidateStartSettings.ConfigPath.
    /// </summary>
    protected override string DefaultConfigPath => CliConstants.DefaultDataValidationConfigPath;
    protected override string DataStartTelemetryJobType => "Cloud Data Validation";

    protected override Snowflake.SnowConvert.Results.Result<string> CallGenerator(
        string projectRoot,
        Snowflake.SnowConvert.Jobs.Services.Project.Models.ProjectMetadata projectMetadata,
        string output,
        string affinity)
    {
        // Only Output and Affinity come from the caller; Where and Database are always null here.
        var generationOptions = new DataValidationConfigGenerationOptions(
            Where: null,
            Output: output,
            Affinity: affinity,
            Database: null);

        var result = _generator.Generate(projectRoot, projectMetadata, generationOptions);
        // On failure the generator's error is passed on unchanged and no path is returned.
        if (!result.Ok)
        {
            return Snowflake.SnowConvert.Results.Result<string>.Failure(result.Error);
        }

        // On success only the generated file's OutputPath is returned, and the rest of the
        // generator's data is dropped.
        return Snowflake.SnowConvert.Results.Result<string>.Success(result.Data.OutputPath);
    }

    /// <summary>
    /// The exit code is whatever the workflow command's ExecuteAsync returns, and the cancellation
    /// token is passed along with the settings.
    /// </summary>
    public override Task<int> RunWorkflowAsync(
        CommandContext context,
        CreateWorkflowCommandSettings<Snowflake.SnowConvert.Databases.Abstractions.Models.CloudDataValidation.CloudDataValidationConfigDto> full,
        CancellationToken cancellationToken) =>
        _workflowCommand.ExecuteAsync(context, full, cancellationToken);
}
