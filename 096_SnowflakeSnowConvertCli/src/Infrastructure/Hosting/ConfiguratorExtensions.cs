using Snowflake.SnowConvert.Cli.Commands.Assessment.AntiPatterns;
using Snowflake.SnowConvert.Cli.Commands.Assessment.ConversionIssues;
using Snowflake.SnowConvert.Cli.Commands.Assessment.DataLineage;
using Snowflake.SnowConvert.Cli.Commands.Assessment.EffortEstimate;
using Snowflake.SnowConvert.Cli.Commands.Assessment.Etl;
using Snowflake.SnowConvert.Cli.Commands.Assessment.ObjectExclusion;
using Snowflake.SnowConvert.Cli.Commands.Assessment.PowerBi;
using Snowflake.SnowConvert.Cli.Commands.Assessment.Report;
using Snowflake.SnowConvert.Cli.Commands.Assessment.SqlDynamic;
using Snowflake.SnowConvert.Cli.Commands.Assessment.WorkloadInsights;
using Snowflake.SnowConvert.Cli.Commands.Assessment.Waves;
using Snowflake.SnowConvert.Cli.Commands.Code;
using Snowflake.SnowConvert.Cli.Commands.Code.Adopt;
using Snowflake.SnowConvert.Cli.Commands.Code.Find;
using Snowflake.SnowConvert.Cli.Commands.Connection;
using Snowflake.SnowConvert.Cli.Commands.Connection.List;
using Snowflake.SnowConvert.Cli.Commands.Connection.Remove;
using Snowflake.SnowConvert.Cli.Commands.Connection.SetDefault;
using Snowflake.SnowConvert.Cli.Commands.Connection.Test;
using Snowflake.SnowConvert.Cli.Commands.Data.Configuration;
using Snowflake.SnowConvert.Cli.Commands.Data.Doctor;
using Snowflake.SnowConvert.Cli.Commands.Data.Execution;
using Snowflake.SnowConvert.Cli.Commands.Data.Orchestrator;
using Snowflake.SnowConvert.Cli.Commands.Data.Schema;
using Snowflake.SnowConvert.Cli.Commands.Data.Worker;
using Snowflake.SnowConvert.Cli.Commands.Data.Workflow;
using Snowflake.SnowConvert.Cli.Commands.DbtQuality;
using Snowflake.SnowConvert.Cli.Commands.Doctor;
using Snowflake.SnowConvert.Cli.Commands.License;
using Snowflake.SnowConvert.Cli.Commands.Logs;
using Snowflake.SnowConvert.Cli.Commands.Mcp;
using Snowflake.SnowConvert.Cli.Commands.Profile;
using Snowflake.SnowConvert.Cli.Commands.Project;
using Snowflake.SnowConvert.Cli.Commands.Project.Defaults;
using Snowflake.SnowConvert.Cli.Commands.Query;
using Snowflake.SnowConvert.Cli.Commands.Sandbox;
using Snowflake.SnowConvert.Cli.Commands.Selector;
using Snowflake.SnowConvert.Cli.Commands.Settings;
using Snowflake.SnowConvert.Cli.Commands.SnowflakeService;
using Snowflake.SnowConvert.Cli.Commands.Terms;
using Snowflake.SnowConvert.Cli.Commands.TestGen;
using Snowflake.SnowConvert.Cli.Commands.TestGen.Doctor;
using Snowflake.SnowConvert.Cli.Commands.TestGen.Lineage;
using Snowflake.SnowConvert.Cli.Commands.Testbed;
using Snowflake.SnowConvert.Cli.Commands.Update;
using Snowflake.SnowConvert.Databases.Abstractions.Models.CloudDataMigration;
using Snowflake.SnowConvert.Databases.Abstractions.Models.CloudDataValidation;
using Spectre.Console.Cli;

namespace Snowflake.SnowConvert.Cli.Infrastructure.Hosting;

/// <summary>
/// Extension methods for configuring SCAI commands.
/// Keeps Program.cs clean by centralizing all command registration here.
/// </summary>
[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
public static class ConfiguratorExtensions
{
    /// <summary>
    /// Adds the 'code' command branch with all code-related subcommands.
    /// This includes convert, accept, resync, deploy, find, extract, and where-reference commands.
    /// </summary>
    /// <param name="config">The Spectre.Console command configurator.</param>
    /// <returns>The configurator for method chaining.</returns>
    public static IConfigurator AddCodeCommands(this IConfigurator config)
    {
        config.AddBranch("code", code =>
        {
            code.SetDescription("Manage code migration operations including conversion, deployment, and extraction.");
            code.AddCommand<CodeExtractionCommand>("extract");
            code.AddCommand<CodeConversionCommand>("convert");
            code.AddCommand<AddCommand>("add");
            code.AddCommand<CodeDeployCommand>("deploy");
            code.AddCommand<CodeDeployAndCallCommand>("deploy-and-call");
            code.AddCommand<FindCommand>("find");
            code.AddCommand<CodeAcceptCommand>("accept");
            code.AddCommand<ResyncCommand>("resync");
            code.AddCommand<WhereReferenceCommand>("where");
            code.AddCommand<CodeSyncCommand>("sync");

            // Preview feature: record an existing dbt conversion onto the code
            // unit registry via lightweight inventory/parameter-summary imports.
            code.AddBranch("adopt", adopt =>
            {
                // The adopt branch is marked as a preview only in its description text. Its
                // commands are registered without any feature gate.
                adopt.SetDescription("Preview feature. Record an existing dbt conversion onto the code unit registry.");
                adopt.AddCommand<CodeAdoptInventoryCommand>("inventory");
                adopt.AddCommand<CodeAdoptParamsCommand>("params");
                adopt.AddCommand<CodeAdoptReferencesCommand>("references");
                // The command name "informatica-pc" does not match the type name
                // CodeAdoptMappingsCommand, and "database-objects" does not match
                // CodeAdoptNamesCommand. Search by type when tracing these names.
                adopt.AddCommand<CodeAdoptMappingsCommand>("informatica-pc");
                adopt.AddCommand<CodeAdoptWorkflowCommand>("workflow");
                adopt.AddCommand<CodeAdoptNamesCommand>("database-objects");
                adopt.AddCommand<CodeAdoptStatusCommand>("status");
            });
        });

        // Every public method returns the same configurator so the registrations can be chained in
        // one expression.
        return config;
    }

    /// <summary>
    /// Adds the hidden local MCP server command branch.
    /// </summary>
    public static IConfigurator AddMcpCommands(this IConfigurator config)
    {
        config.AddBranch("mcp", mcp =>
        {
            // The branch has no description and its only command is hidden, so "mcp" is left out
            // of the help listings while "mcp run" still works.
            mcp.AddCommand<McpServerCommand>("run").IsHidden();
        });

        return config;
    }

    /// <summary>
    /// Adds hidden native-lane dbt-quality passthrough command.
    /// </summary>
    public static IConfigurator AddDbtQualityCommand(this IConfigurator config)
    {
        // Catch-all passthrough means legacy `scai dbt-quality ...` invocations still work and
        // are forwarded to dbt.
        config.AddCommand<DbtQualityPassthroughCommand>("dbt-quality").IsHidden();
        return config;
    }

    /// <summary>
    /// Adds the top-level 'init' command and the 'project' command branch with project
    /// viewing and configuration subcommands.
    /// This includes info (display configuration), status (file override visibility),
    /// doctor, and the defaults branch (project-level default settings).
    /// </summary>
    /// <param name="config">The Spectre.Console command configurator.</param>
    /// <returns>The configurator for method chaining.</returns>
    public static IConfigurator AddProjectCommands(this IConfigurator config)
    {
        // The top-level init is registered apart from the project branch, so it is invoked as
        // "init" and not as "project init".
        config.AddCommand<ProjectInitCommand>("init");

        config.AddBranch("project", project =>
        {
            project.SetDescription("View and manage project configuration and metadata.");
            project.AddCommand<ProjectInfoCommand>("info");
            project.AddCommand<ProjectStatusCommand>("status");
            project.AddCommand<ProjectDoctorCommand>("doctor");

            project.AddBranch("defaults", defaults =>
            {
                defaults.SetDescription("View and manage project-level default settings.");
                defaults.AddCommand<ProjectDefaultsUnsetCommand>("unset");
                defaults.AddCommand<ProjectDefaultsSetCommand>("set");
            });
        });

        return config;
    }

    /// <summary>
    /// Adds the 'profile' command branch with subcommands for managing personal connection profiles.
    /// </summary>
    /// <param name="config">The Spectre.Console command configurator.</param>
    /// <returns>The configurator for method chaining.</returns>
    public static IConfigurator AddProfileCommands(this IConfigurator config)
    {
        config.AddBranch("profile", profile =>
        {
            profile.SetDescription("Manage personal per-project connection profiles.");
            profile.AddCommand<ProfileCreateCommand>("create");
            profile.AddCommand<ProfileListCommand>("list");
            profile.AddCommand<ProfileShowCommand>("show");
            profile.AddCommand<ProfileRemoveCommand>("remove");
            profile.AddCommand<ProfileSetDefaultCommand>("set-default");
        });

        return config;
    }

    /// <summary>
    /// Adds the 'sandbox' command branch for managing sandbox instances and images on SPCS.
    /// </summary>
    public static IConfigurator AddSandboxCommands(this IConfigurator config)
    {
        config.AddBranch("sandbox", sandbox =>
        {
            // The description says no billing or setup command exists and that the saved Snowflake
            // connection picks the account. If either kind of command is added, or account
            // selection changes, this text has to change too.
            sandbox.SetDescription("Manage sandbox instances and images on SPCS. " +
                "There is no billing command and no setup command; the saved Snowflake " +
                "connection selects the account. --profile selects that saved connection.");
            sandbox.AddCommand<SandboxCatalogCommand>("catalog");

            sandbox.AddBranch("instance", instance =>
            {
                instance.SetDescription("Create, start, list, pause, delete, snapshot, " +
                    "query, probe, and run packages on sandbox instances.");
                instance.AddCommand<SandboxInstanceCreateCommand>("create");
                instance.AddCommand<SandboxInstanceStartCommand>("start");
                instance.AddCommand<SandboxInstanceListCommand>("list");
                instance.AddCommand<SandboxInstancePauseCommand>("pause");
                instance.AddCommand<SandboxInstanceDeleteCommand>("delete");
                instance.AddCommand<SandboxInstanceSnapshotCommand>("snapshot");
                instance.AddCommand<SandboxInstanceQueryCommand>("query");
                instance.AddCommand<SandboxInstanceProbeCommand>("probe");
                instance.AddCommand<SandboxInstancePackageCommand>("package");
            });

            sandbox.AddBranch("images", images =>
            {
                // Image commands only build, list or upload. Starting a service belongs to
                // "sandbox instance start", as the description tells users.
                images.SetDescription("Build or upload an image, or list tags. Does not start a service. Use instance start to start a service.");
                images.AddCommand<SandboxImagesBuildCommand>("build");
                images.AddCommand<SandboxImagesListCommand>("list");
                images.AddCommand<SandboxImagesUploadCommand>("upload");
            });
        });

        return config;
    }

    /// <summary>
    /// Adds the 'connection' command branch with all connection-related subcommands.
    /// This includes the add-* commands, set-default, list, test, and remove commands.
    /// </summary>
    /// <param name="config">The Spectre.Console command configurator.</param>
    /// <returns>The configurator for method chaining.</returns>
    public static IConfigurator AddConnectionCommands(this IConfigurator config)
    {
        config.AddBranch("connection", connection =>
        {
            connection.SetDescription("Manage source and tool connections for migration projects.");
            connection.AddCommand<AddRedshiftConnectionCommand>("add-redshift");
            connection.AddCommand<AddSqlServerConnectionCommand>("add-sql-server");
            connection.AddCommand<AddAzureSynapseConnectionCommand>("add-synapse");
            connection.AddCommand<AddTeradataConnectionCommand>("add-teradata");
            connection.AddCommand<AddOracleConnectionCommand>("add-oracle");
            connection.AddCommand<AddPostgresqlConnectionCommand>("add-postgresql");
            connection.AddCommand<AddBigQueryConnectionCommand>("add-bigquery");
            connection.AddCommand<AddDb2ConnectionCommand>("add-db2");
            connection.AddCommand<AddInformaticaPmcmdConnectionCommand>("add-informatica-pmcmd");
            connection.AddCommand<AddEtlConnectionCommand>("add-etl");
            connection.AddCommand<SetDefaultConnectionCommand>("set-default");
            connection.AddCommand<ListConnectionCommand>("list");
            connection.AddCommand<TestConnectionCommand>("test");
            connection.AddCommand<RemoveConnectionCommand>("remove");
        });
        return config;
    }

    /// <summary>
    /// Adds the 'data' command branch with all data migration-related subcommands.
    /// This includes doctor, migrate-schema, migrate, validate, worker, and orchestrator commands.
    /// </summary>
    /// <param name="config">The Spectre.Console command configurator.</param>
    /// <returns>The configurator for method chaining.</returns>
    public static IConfigurator AddDataCommands(this IConfigurator config)
    {
        config.AddBranch("data", data =>
        {
            data.SetDescription("Manage data migration and validation operations.");
            // Every data subcommand is registered through AddGatedCommand, so a missing licence
            // feature removes it from help and parsing. Doctor and migrate-schema sit under
            // CloudDataMigration, and so do the worker and orchestrator branches. Only the
            // validate branch uses CloudDataValidation. Moving a command to another feature
            // changes which licences expose it.
            AddGatedCommand<DataDoctorCommand, DataDoctorSettings>(data, FeatureProtection.Feature.CloudDataMigration, "doctor");
            AddGatedCommand<DataMigrateSchemaCommand, DataMigrateSchemaSettings>(data, FeatureProtection.Feature.CloudDataMigration, "migrate-schema");

            // The migrate and validate branches register the same verbs (start, create-workflow,
            // status, list, generate-config, pause, resume, cancel) and share the settings types
            // WorkflowStatusSettings, ListWorkflowsSettings, WorkflowLifecycleSettings and
            // WorkflowCancelSettings. A change to one of those settings types affects both
            // branches.
            data.AddBranch("migrate", migrate =>
            {
                // The text says migrate runs locally by default, with the cloud path through
                // create-workflow. That create-workflow is registered just below, under the same
                // feature gate.
                migrate.SetDescription("Migrate data to Snowflake. Local by default; cloud workflow via 'create-workflow'.");
                AddGatedCommand<DataMigrateStartCommand, DataMigrateStartSettings>(migrate, FeatureProtection.Feature.CloudDataMigration, "start");

                // The settings type is closed over CloudDataMigrationConfigDto, and TCommand must
                // be an ICommandLimiter of exactly that type. Passing the validation DTO here
                // fails the generic constraint at compile time.
                AddGatedCommand<CreateDataMigrationWorkflowCommand,
                    CreateWorkflowCommandSettings<CloudDataMigrationConfigDto>>(migrate,
                    FeatureProtection.Feature.CloudDataMigration, "create-workflow");

                AddGatedCommand<DataMigrationStatusCommand, WorkflowStatusSettings>(migrate, FeatureProtection.Feature.CloudDataMigration, "status");
                AddGatedCommand<ListDataMigrationWorkflowsCommand, ListWorkflowsSettings>(migrate, FeatureProtection.Feature.CloudDataMigration, "list");
                AddGatedCommand<GenerateDataMigrationConfigCommand, GenerateDataMigrationConfigCommandSettings>(migrate, FeatureProtection.Feature.CloudDataMigration, "generate-config");
                AddGatedCommand<PauseDataMigrateCommand, WorkflowLifecycleSettings>(migrate, FeatureProtection.Feature.CloudDataMigration, "pause");
                AddGatedCommand<ResumeDataMigrateCommand, WorkflowLifecycleSettings>(migrate, FeatureProtection.Feature.CloudDataMigration, "resume");
                AddGatedCommand<CancelDataMigrateCommand, WorkflowCancelSettings>(migrate, FeatureProtection.Feature.CloudDataMigration, "cancel"); 
            });

            data.AddBranch("validate", validate =>
            {
                validate.SetDescription("Validate data between source and Snowflake. Local by default; cloud workflow via 'create-workflow'.");
                AddGatedCommand<DataValidateStartCommand, DataValidateStartSettings>(validate, FeatureProtection.Feature.CloudDataValidation, "start");

                // This mirrors the migration create-workflow, but the settings are closed over
                // CloudDataValidationConfigDto. It is gated on CloudDataValidation rather than
                // CloudDataMigration.
                AddGatedCommand<CreateDataValidationWorkflowCommand,
                    CreateWorkflowCommandSettings<CloudDataValidationConfigDto>>(validate,
                    FeatureProtection.Feature.CloudDataValidation, "create-workflow");

                AddGatedCommand<DataValidationStatusCommand, WorkflowStatusSettings>(validate, FeatureProtection.Feature.CloudDataValidation, "status");
                AddGatedCommand<ListDataValidationWorkflowsCommand, ListWorkflowsSettings>(validate, FeatureProtection.Feature.CloudDataValidation, "list");
                AddGatedCommand<GenerateDataValidationConfigCommand, GenerateDataValidationConfigCommandSettings>(validate, FeatureProtection.Feature.CloudDataValidation, "generate-config");
                AddGatedCommand<PauseDataValidateCommand, WorkflowLifecycleSettings>(validate, FeatureProtection.Feature.CloudDataValidation, "pause");
                AddGatedCommand<ResumeDataValidateCommand, WorkflowLifecycleSettings>(validate, FeatureProtection.Feature.CloudDataValidation, "resume");
                AddGatedCommand<CancelDataValidateCommand, WorkflowCancelSettings>(validate, FeatureProtection.Feature.CloudDataValidation, "cancel");
                // Revalidate exists only in the validate branch, and it is the only verb there
                // with its own RevalidateWorkflowSettings.
                AddGatedCommand<RevalidateDataValidationWorkflowCommand, RevalidateWorkflowSettings>(validate, FeatureProtection.Feature.CloudDataValidation, "revalidate");
            });

            data.AddBranch("worker", worker =>
            {
                // The text names SPCS as the default and a --local flag. Both come from the worker
                // commands' settings, not from this registration.
                worker.SetDescription("Manage the data exchange worker (cloud SPCS by default; --local for the local process).");
                AddGatedCommand<WorkerSetupCommand, WorkerSetupSettings>(worker, FeatureProtection.Feature.CloudDataMigration, "setup");
                AddGatedCommand<DataWorkerUpdateCommand, DataWorkerUpdateSettings>(worker, FeatureProtection.Feature.CloudDataMigration, "update");
                AddGatedCommand<DataWorkerStartCommand, DataWorkerStartSettings>(worker, FeatureProtection.Feature.CloudDataMigration, "start");
                AddGatedCommand<DataWorkerStopCommand, DataWorkerStopSettings>(worker, FeatureProtection.Feature.CloudDataMigration, "stop");
                // Worker status and orchestrator status share ServiceStatusSettings, so both
                // accept the same options.
                AddGatedCommand<DataWorkerStatusCommand, ServiceStatusSettings>(worker, FeatureProtection.Feature.CloudDataMigration, "status");
                AddGatedCommand<DataWorkerListCommand, DataWorkerListSettings>(worker, FeatureProtection.Feature.CloudDataMigration, "list");
                AddGatedCommand<WorkerGenerateConfigCommand, WorkerGenerateConfigSettings>(worker, FeatureProtection.Feature.CloudDataMigration, "generate-config");
            });

            data.AddBranch("orchestrator", orchestrator =>
            {
                orchestrator.SetDescription("Manage the data orchestrator (cloud SPCS by default; --local for the local process).");
                AddGatedCommand<DataOrchestratorSetupCommand, DataOrchestratorSetupSettings>(orchestrator, FeatureProtection.Feature.CloudDataMigration, "setup");
                AddGatedCommand<DataOrchestratorUpdateCommand, DataOrchestratorUpdateSettings>(orchestrator, FeatureProtection.Feature.CloudDataMigration, "update");
                AddGatedCommand<DataOrchestratorStartCommand, DataOrchestratorStartSettings>(orchestrator, FeatureProtection.Feature.CloudDataMigration, "start");
                AddGatedCommand<DataOrchestratorStopCommand, DataOrchestratorStopSettings>(orchestrator, FeatureProtection.Feature.CloudDataMigration, "stop");
                AddGatedCommand<DataOrchestratorStatusCommand, ServiceStatusSettings>(orchestrator, FeatureProtection.Feature.CloudDataMigration, "status");
            });
        });

        return config;
    }

    /// <summary>
    /// Adds the 'license' command branch with all license-related subcommands.
    /// This includes the install command.
    /// </summary>
    /// <param name="config">The Spectre.Console command configurator.</param>
    /// <returns>The configurator for method chaining.</returns>
    public static IConfigurator AddLicenseCommands(this IConfigurator config)
    {
        config.AddBranch("license", license =>
        {
            license.SetDescription("Manage license operations.");
            license.AddCommand<InstallLicenseCommand>("install");
        });

        return config;
    }

    /// <summary>
    /// Adds the 'object-selector' command branch with all selector-related subcommands.
    /// This includes the 'create' command for generating code declaration selectors.
    /// </summary>
    /// <param name="config">The Spectre.Console command configurator.</param>
    /// <returns>The configurator for method chaining.</returns>
    public static IConfigurator AddSelectorCommands(this IConfigurator config)
    {
        config.AddBranch("object-selector", selector =>
        {
            selector.SetDescription("Manage selector operations.");
            selector.AddCommand<ObjectSelectorCommand>("create");
        });

        return config;
    }

    /// <summary>
    /// Adds the 'test' command branch with all test-related subcommands.
    /// This includes seed, capture, validate, etl-validate, doctor, and lineage commands.
    /// </summary>
    /// <param name="config">The Spectre.Console command configurator.</param>
    /// <returns>The configurator for method chaining.</returns>
    public static IConfigurator AddTestCommands(this IConfigurator config)
    {
        config.AddBranch("test", test =>
        {
            test.SetDescription("Manage test operations for migrated stored procedures.");
            test.AddCommand<TestSeedCommand>("seed");
            test.AddCommand<TestCaptureCommand>("capture");
            test.AddCommand<TestValidateCommand>("validate");
            test.AddCommand<TestEtlValidateCommand>("etl-validate");
            test.AddCommand<TestDoctorCommand>("doctor");
            test.AddCommand<TestLineageCommand>("lineage");
        });

        return config;
    }

    /// <summary>
    /// Adds the 'testbed' command branch for test data generation.
    /// </summary>
    /// <param name="config">The Spectre.Console command configurator.</param>
    /// <returns>The configurator for method chaining.</returns>
    public static IConfigurator AddTestbedCommands(this IConfigurator config)
    {
        config.AddBranch("testbed", testbed =>
        {
            testbed.SetDescription("Generate synthetic test-bed data for source tables.");
            testbed.AddCommand<TestbedInitCommand>("init");
            testbed.AddCommand<TestbedInspectBranchesCommand>("inspect-branches");
            testbed.AddCommand<TestbedListUnsolvedCommand>("list-unsolved");
            testbed.AddCommand<TestbedProposeEnrichmentsCommand>("propose-enrichments");
            testbed.AddCommand<TestbedValidateCommand>("validate");
            testbed.AddCommand<TestbedCompileCommand>("compile");
            testbed.AddCommand<TestbedGenerateCommand>("generate");
            testbed.AddCommand<TestbedLoadCommand>("load");
        });

        return config;
    }

    /// <summary>
    /// Adds the 'terms' command branch with all terms-related subcommands.
    /// This includes show (default) to view terms and accept to accept them.
    /// </summary>
    /// <param name="config">The Spectre.Console command configurator.</param>
    /// <returns>The configurator for method chaining.</returns>
    public static IConfigurator AddTermsCommands(this IConfigurator config)
    {
        config.AddBranch("terms", terms =>
        {
            terms.SetDescription("""
            View and accept terms and conditions.

            For CI/CD environments, set SCAI_ACCEPT_TERMS=true to accept automatically.
            """);
            // Running "terms" with no subcommand shows the terms. Acceptance happens only through
            // the explicit "accept" subcommand, or through the environment variable named in the
            // description.
            terms.SetDefaultCommand<TermsShowCommand>();
            terms.AddCommand<TermsAcceptCommand>("accept");
        });

        return config;
    }

    /// <summary>
    /// Adds the 'settings' command branch with persisted CLI user setting subcommands.
    /// </summary>
    /// <param name="config">The Spectre.Console command configurator.</param>
    /// <returns>The configurator for method chaining.</returns>
    public static IConfigurator AddSettingsCommands(this IConfigurator config)
    {
        config.AddBranch("settings", settings =>
        {
            // The precedence shown here is help text only. These lines do not resolve settings, so
            // if the resolution order changes elsewhere this text has to be updated to match.
            settings.SetDescription("""
            View and manage user-level CLI settings.

            Settings resolve in this order: SCAI_* environment variables, settings.json, then built-in defaults.
            """);
            settings.AddCommand<SettingsListCommand>("list");
            settings.AddCommand<SettingsGetCommand>("get");
            settings.AddCommand<SettingsSetCommand>("set");
            settings.AddCommand<SettingsUnsetCommand>("unset");
        });

        return config;
    }

    /// <summary>
    /// Adds the 'query' command for executing SQL queries against sources.
    /// </summary>
    /// <param name="config">The Spectre.Console command configurator.</param>
    /// <returns>The configurator for method chaining.</returns>
    public static IConfigurator AddQueryCommands(this IConfigurator config)
    {
        // "query" is registered both as a top-level command here and as hidden commands under
        // assessment waves and sandbox instance. Each is reached by its own path.
        config.AddCommand<SourceQueryCommand>("query");
        return config;
    }

    /// <summary>
    /// Adds the 'logs' command for opening the execution log file.
    /// </summary>
    /// <param name="config">The Spectre.Console command configurator.</param>
    /// <returns>The configurator for method chaining.</returns>
    public static IConfigurator AddLogsCommand(this IConfigurator config)
    {
        config.AddCommand<LogsCommand>("logs");
        return config;
    }

    /// <summary>
    /// Adds the 'doctor' top-level command that diagnoses install/PATH issues.
    /// </summary>
    /// <param name="config">The Spectre.Console command configurator.</param>
    /// <returns>The configurator for method chaining.</returns>
    public static IConfigurator AddInstallDoctorCommand(this IConfigurator config)
    {
        // This top-level doctor is separate from "project doctor", "data doctor" and "test
        // doctor". Spectre resolves each by its branch path, so the four names do not clash.
        config.AddCommand<InstallDoctorCommand>("doctor");
        return config;
    }

    /// <summary>
    /// Adds the top-level 'update' command that updates the CLI itself.
    /// </summary>
    /// <param name="config">The Spectre.Console command configurator.</param>
    /// <returns>The configurator for method chaining.</returns>
    public static IConfigurator AddUpdateCommand(this IConfigurator config)
    {
        config.AddCommand<UpdateCommand>("update");
        return config;
    }

    /// <summary>
    /// Adds the 'versions' branch, which lists (and supports removing)
    /// locally installed CLI versions.
    /// </summary>
    /// <param name="config">The Spectre.Console command configurator.</param>
    /// <returns>The configurator for method chaining.</returns>
    public static IConfigurator AddVersionsCommands(this IConfigurator config)
    {
        config.AddBranch("versions", versions =>
        {
            versions.SetDescription("List and remove locally installed CLI versions.");
            // Running "versions" on its own lists the installed versions. Removal needs the
            // explicit "remove" subcommand.
            versions.SetDefaultCommand<VersionsCommand>();
            versions.AddCommand<VersionsRemoveCommand>("remove");
        });

        return config;
    }

    /// <summary>
    /// Adds the 'assessment' command branch and all its subcommands.
    /// This includes object-exclusion and waves commands.
    /// </summary>
    /// <param name="config">The Spectre.Console command configurator.</param>
    /// <returns>The configurator for method chaining.</returns>
    public static IConfigurator AddAssessmentCommands(this IConfigurator config)
    {
        config.AddBranch("assessment", assessment =>
        {
            assessment.SetDescription("Generate migration planning insights from source code and SnowConvert reports.");
            assessment.AddCommand<ObjectExclusionCommand>("object-exclusion");

            assessment.AddBranch("waves", waves =>
            {
                waves.SetDescription("Plan migration waves from the dependency graph and business use cases");
                // Running "assessment waves" on its own runs WavesCommand. The other verbs must be
                // named.
                waves.SetDefaultCommand<WavesCommand>();
                waves.AddCommand<WavesCandidatesCommand>("candidates");
                waves.AddCommand<WavesUseCasesCommand>("use-cases");
                waves.AddCommand<WavesPlanCommand>("plan");
                waves.AddCommand<WavesCoverageCommand>("coverage");
                waves.AddCommand<WavesClusterCommand>("cluster");
                waves.AddCommand<WavesAnchorsCommand>("anchors");
                waves.AddCommand<WavesCatalogCommand>("catalog");
                // Developer probe for catalog queries - not part of the supported command surface.
                waves.AddCommand<WavesQueryCommand>("query").IsHidden();
            });

            assessment.AddCommand<AntiPatternsCommand>("anti-patterns");
            assessment.AddCommand<EffortEstimateCommand>("effort-estimate");
            assessment.AddCommand<ConversionIssuesCommand>("conversion-issues");
            assessment.AddCommand<DataLineageCommand>("data-lineage");
            // Hidden like the query probe: it can be invoked by name but is not listed in help.
            assessment.AddCommand<WorkloadInsightsCommand>("workload-insights").IsHidden();
            assessment.AddCommand<AssessmentReportCommand>("report");
            assessment.AddBranch("powerbi", powerBi =>
            {
                powerBi.SetDescription("Extract staged Power BI templates for assessment");
                // Every command in this branch is hidden, so help lists the branch with its
                // description but none of its subcommands.
                powerBi.AddCommand<PowerBiExtractCommand>("extract").IsHidden();
                powerBi.AddCommand<PowerBiEnrichCommand>("enrich").IsHidden();
            });
            assessment.AddBranch("sql-dynamic", sqlDynamic =>
            {
                sqlDynamic.SetDescription("Analyze and track dynamic SQL patterns");
                // All sql-dynamic subcommands are hidden, so the branch appears in help with no
                // visible children.
                sqlDynamic.AddCommand<SqlDynamicGenerateCommand>("generate").IsHidden();
                sqlDynamic.AddCommand<SqlDynamicUpdateCommand>("update").IsHidden();
                sqlDynamic.AddCommand<SqlDynamicShowCommand>("show").IsHidden();
                sqlDynamic.AddCommand<SqlDynamicShowFileCommand>("show-file").IsHidden();
                sqlDynamic.AddCommand<SqlDynamicShowCodeUnitCommand>("show-code-unit").IsHidden();
                sqlDynamic.AddCommand<SqlDynamicStatsCommand>("stats").IsHidden();
            });
            assessment.AddBranch("etl", etl =>
            {
                etl.SetDescription("Analyze and track the ETL assessment of SSIS packages or Informatica workflows");
                // All etl subcommands are hidden, so the branch appears in help with no visible
                // children.
                etl.AddCommand<EtlGenerateCommand>("generate").IsHidden();
                etl.AddCommand<EtlPendingCommand>("pending").IsHidden();
                etl.AddCommand<EtlUpdateCommand>("update").IsHidden();
                etl.AddCommand<EtlScanPackageCommand>("scan-package").IsHidden();
                etl.AddCommand<EtlSummaryCommand>("summary").IsHidden();
                etl.AddCommand<EtlStatsCommand>("stats").IsHidden();
                etl.AddCommand<EtlAiSummaryCommand>("ai-summary").IsHidden();
            });
        });

        return config;
    }

    /// <summary>
    /// Adds a command to the branch only when the given feature is enabled.
    /// </summary>
    private static IConfigurator<TSettings> AddGatedCommand<TCommand, TSettings>(
        this IConfigurator<TSettings> config,
        FeatureProtection.Feature feature,
        string commandName)
        where TCommand : class, ICommandLimiter<TSettings>
        where TSettings : CommandSettings
    {
        // Gating happens once, while the command tree is built, not each time a command runs. When
        // the feature is off the command is never registered, so invoking it fails as an unknown
        // command rather than reaching a licence check inside the command. A licence installed
        // during this run changes nothing until the CLI starts again and rebuilds the tree.
        if (FeatureProtection.IsEnabled(feature))
        {
            // Only this line registers the command, so a gated name exists only if the feature
            // check passed. If every call in a branch is gated off, the branch keeps its name and
            // description but has no subcommands.
            config.AddCommand<TCommand>(commandName);
        }

        // The configurator is returned whether or not the command was added, so calls stay
        // chainable when a feature is off.
        return config;
    }
}
