/*
 * Specializes the shared data-start flow for cloud data migration by supplying the command name,
 * default config path, telemetry job type, supported source dialects and the error code for an
 * unsupported dialect. When a config must be generated, CallGenerator builds generation options
 * with only output, affinity and source dialect set, hands them to the injected generator and
 * returns the path of the written file. Running the workflow is handed to the injected workflow
 * command, and MapToFullSettings reuses the base class's local-run projection to turn start
 * settings into workflow settings.
 */
using System.Collections.Generic;
using System.IO.Abstractions;
using System.Threading;
using System.Threading.Tasks;
using Snowflake.SnowConvert.Cli.Commands.Data.Doctor;
using Snowflake.SnowConvert.Cli.Commands.Data.Workflow;
using Snowflake.SnowConvert.Cli.Console.Writers;
using Snowflake.SnowConvert.Cli.Infrastructure.Constants;
using Snowflake.SnowConvert.Cli.Services.Updates;
using Snowflake.SnowConvert.Core.FeatureGating;
using Snowflake.SnowConvert.Databases.Abstractions;
using Snowflake.SnowConvert.Databases.Abstractions.Models.CloudDataMigration;
using Snowflake.SnowConvert.Databases.Factory;
using Snowflake.SnowConvert.Jobs.Services.Data;
using Snowflake.SnowConvert.Jobs.Services.Project.Models;
using Snowflake.SnowConvert.Results;
using Spectre.Console;
using Spectre.Console.Cli;

namespace Snowflake.SnowConvert.Cli.Commands.Data.Execution
{
    /// <summary>
    /// The second type argument fixes the workflow config type as CloudDataMigrationConfigDto, so
    /// the settings passed to RunWorkflowAsync and returned by MapToFullSettings carry that DTO.
    /// </summary>
    public class DataMigrateStartCommand : DataStartCommandBase<DataMigrateStartSettings,
        CloudDataMigrationConfigDto>
    {
        /// <summary>
        /// Produces the migration config file when CallGenerator is invoked; nothing else in this
        /// class uses it.
        /// </summary>
        private readonly IDataMigrationConfigGenerator _generator;
        /// <summary>
        /// Receives every RunWorkflowAsync call; this class adds no logic around it.
        /// </summary>
        private readonly CreateDataMigrationWorkflowCommand _workflowCommand;

        public DataMigrateStartCommand(
            CommandDependencies dependencies,
            IDewService dewService,
            IOrchestratorService orchestratorService,
            IDataEnvironmentSetupService environmentSetupService,
            IDatabaseOperationsFactory databaseOperationsFactory,
            IDoctorResultWriter doctorWriter,
            IFeatureGate featureGate,
            IAutoUpdatePolicy autoUpdatePolicy,
            IFileSystem fileSystem,
            IDataMigrationConfigGenerator generator,
            CreateDataMigrationWorkflowCommand workflowCommand)
            : base(dependencies, dewService, orchestratorService, environmentSetupService,
                databaseOperationsFactory, doctorWriter, featureGate, autoUpdatePolicy,
                fileSystem)
        {
            _generator = generator;
            _workflowCommand = workflowCommand;
        }

        /// <inheritdoc />
        protected override string CommandName => "DataMigrateStart";

        /// <inheritdoc />
        protected override string DefaultConfigPath => CliConstants.DefaultDataMigrationConfigPath;

        /// <inheritdoc />
        protected override string DataStartTelemetryJobType => "Cloud Data Migration";
    
        /// <inheritdoc />
        protected override IReadOnlySet<SnowConvert.Databases.Abstractions.SourceDialect> SupportedLanguages
            => DatabaseCapabilities.DataMigrationDialects;

        /// <inheritdoc />
        protected override string SupportedLanguagesDisplayString
            => DatabaseCapabilities.DataMigrationDialectsDisplayString;

        /// <inheritdoc />
        protected override string UnsupportedLanguageError => "DMG0034";

        /// <inheritdoc />
        protected override Result<string> CallGenerator(
            string projectRoot, ProjectMetadata projectMetadata, string output, string? affinity)
        {
            // Where, Database, Schema and SourceConnection are left null, so this path gives the
            // generator no filters and no connection; the dialect comes from the project metadata,
            // not from the caller.
            var dto = new DataMigrationConfigGenerationOptions(
                Where: null, Output: output, Affinity: affinity,
                Database: null, Schema: null, SourceConnection: null,
                SourceDialect: projectMetadata.SourceDialect);

            Result<DataMigrationConfigGenerationResult> result = _generator.Generate(
                projectRoot, projectMetadata, dto);

            // A failed generation is rewrapped with its error unchanged, because the base class
            // expects a Result of string rather than the generator's own result type.
            if (!result.Ok)
            {
                return Result<string>.Failure(result.Error);
            }

            // Only the output path is passed back; any other data in the generation result is
            // dropped here.
            return Result<string>.Success(result.Data.OutputPath);
        }

        // ======================================================================
        // Workflow execution (strategy overrides)
        // ======================================================================

        /// <summary>
        /// Delegates to <see cref="CreateDataMigrationWorkflowCommand"/> using the
        /// typed workflow settings built by <paramref name="full"/>.
        /// </summary>
        public override Task<int> RunWorkflowAsync(
            CommandContext context,
            CreateWorkflowCommandSettings<CloudDataMigrationConfigDto> full,
            CancellationToken cancellationToken)
        {
            // The same cancellation token flows through, so cancelling the start command also
            // cancels the workflow run.
            return _workflowCommand.ExecuteAsync(context, full, cancellationToken);
        }

        /// <summary>
        /// Projects the data-start settings onto the full workflow settings record via
        /// the shared local-run projection.
        /// </summary>
        internal static CreateWorkflowCommandSettings<CloudDataMigrationConfigDto> MapToFullSettings(
            DataMigrateStartSettings source)
        {
            // Static and internal, so it can be called without an instance; all mapping logic
            // lives in the base class's BuildLocalRunWorkflowSettings.
            return BuildLocalRunWorkflowSettings(source);
        }
    }
}
