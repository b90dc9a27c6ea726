/*
 * Produces data-migration configs on top of the generate-config base. It maps its settings onto
 * the base hooks, limits source inference to data-migration dialects (rejecting others with
 * DMG0034), and sends each mode to the matching generator call. BuildOptions combines CLI settings
 * with project metadata, the resolved bindings and the derived target database and schema
 * defaults. Output is either a console settings table or a JSON record that also flags template
 * and source modes. Because it keeps the default template hook, a template comes only from a
 * validation-only project or from running with neither a source language nor a loaded project.
 */
using Snowflake.SnowConvert.Cli.Commands.TestGen;
using Snowflake.SnowConvert.Cli.Console.Formatting;
using Snowflake.SnowConvert.Cli.Services.CodeDeployment;
using Snowflake.SnowConvert.Databases.Abstractions;
using Snowflake.SnowConvert.Jobs.Services.Data;
using Snowflake.SnowConvert.Jobs.Services.Project.Models;
using Snowflake.SnowConvert.Results;
using Spectre.Console;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using CliConstants = Snowflake.SnowConvert.Cli.Infrastructure.Constants.CliConstants;
using ConsoleExtensions = Snowflake.SnowConvert.Cli.Console.Formatting.ConsoleExtensions;

namespace Snowflake.SnowConvert.Cli.Commands.Data.Configuration;

public class GenerateDataMigrationConfigCommand(
    CommandDependencies dependencies,
    IDataMigrationConfigGenerator generator,
    ISourceObjectEnumerator sourceObjectEnumerator,
    IDatabaseBindingsFileReader databaseBindingsFileReader
    ) : GenerateConfigCommandBase<GenerateDataMigrationConfigCommandSettings, DataMigrationConfigGenerationOptions, DataMigrationConfigGenerationResult>(
        dependencies, sourceObjectEnumerator, databaseBindingsFileReader)
{
    private readonly IDataMigrationConfigGenerator _generator = generator;

    protected override string CommandName => "CloudGenerateConfig";
    /// <summary>
    /// The project is optional, so ProjectRoot and ProjectMetadata may be null and the base falls
    /// back to Source or Template mode.
    /// </summary>
    protected override bool RequiresProject => false;
    protected override SnowflakeResolutionPolicy SnowflakePolicy => SnowflakeResolutionPolicy.LocalMetadataOptional;
    protected override IReadOnlySet<SourceDialect> SupportedLanguages => Databases.Abstractions.DatabaseCapabilities.DataMigrationDialects;
    protected override string SupportedLanguagesDisplayString => Databases.Abstractions.DatabaseCapabilities.DataMigrationDialectsDisplayString;
    /// <summary>
    /// This error code is returned when a parseable dialect is outside DataMigrationDialects.
    /// </summary>
    protected override string UnsupportedLanguageError => "DMG0034";
    protected override string DefaultConfigPath => CliConstants.DefaultDataMigrationConfigPath;
    protected override string[] TemplateNextStepsSegments => ["data", "migrate", "start"];

    protected override string? GetSourceLanguageFromSettings(GenerateDataMigrationConfigCommandSettings settings) => settings.SourceLanguage;
    protected override string? GetSourceConnectionFromSettings(GenerateDataMigrationConfigCommandSettings settings) => settings.SourceConnection;
    protected override string GetOutputFromSettings(GenerateDataMigrationConfigCommandSettings settings) => settings.Output;
    protected override bool GetYesFromSettings(GenerateDataMigrationConfigCommandSettings settings) => settings.Yes;
    protected override string GetWhereFromSettings(GenerateDataMigrationConfigCommandSettings settings) => settings.Where;
    protected override string GetOutputPathFromResult(DataMigrationConfigGenerationResult result) => result.OutputPath;

    protected override DataMigrationConfigGenerationOptions BuildOptions(GenerateDataMigrationConfigCommandSettings settings, string output)
    {
        // This relies on the base having resolved the bindings first; the connection is used only
        // if its resolution has completed.
        var (projectTargetDatabase, projectTargetSchema) = ResolveProjectTargetDefaults();
        var whereClause = settings.Where;
        // The resolved output path, which for templates may be shortened to a bare file name, is
        // passed on as the SQL directory.
        var resolvedSqlDirectory = output;
        var affinity = ProjectMetadata.ResolveEffectiveAffinity(settings.Affinity);
        var sourceDatabase = settings.Database;
        var sourceSchema = settings.Schema;
        var sourceConnection = settings.SourceConnection;
        // The project's dialect takes precedence over --source-language. A blank flag gives null,
        // and ParseDialect can also yield null for a name it does not recognize.
        var sourceLanguage = ProjectMetadata?.SourceDialect
            ?? (string.IsNullOrWhiteSpace(settings.SourceLanguage)
                ? null
                : settings.SourceLanguage.ParseDialect());
        // Either binding dictionary may be null here, when no bindings file or no source section
        // was supplied.
        return new DataMigrationConfigGenerationOptions(
            whereClause,
            resolvedSqlDirectory,
            affinity,
            sourceDatabase,
            sourceSchema,
            sourceConnection,
            sourceLanguage,
            ResolvedTargetDatabaseBindings,
            ResolvedSourceDatabaseBindings,
            projectTargetDatabase,
            projectTargetSchema,
            settings.SyncStrategy,
            settings.ExportDataGcsBucket,
            settings.ExportDataGcsPrefix,
            settings.ExtractionStrategy,
            settings.ObjectStore,
            settings.Iceberg,
            DataSyncSettingsExtensions.ToSyncOptions(settings));
    }

    protected override string? GetDatabaseBindingsPathFromSettings(GenerateDataMigrationConfigCommandSettings settings) => settings.DatabaseBindingsPath;
    /// <summary>
    /// This reads the same settings.Database value that BuildOptions passes as sourceDatabase, so
    /// supplying it also triggers the base's bindings-ignored warning.
    /// </summary>
    protected override string? GetTargetDatabaseFromSettings(GenerateDataMigrationConfigCommandSettings settings) => settings.Database;

    /// <summary>
    /// Each guard matches what the base guarantees for that mode; any other combination throws
    /// instead of returning a failure result.
    /// </summary>
    protected override Result<DataMigrationConfigGenerationResult> Generate(GenerateConfigMode mode, string? projectRoot, ProjectMetadata? metadata, IReadOnlyList<Databases.Abstractions.Models.ObjectMetadataDto>? sourceTables, DataMigrationConfigGenerationOptions options) => mode switch
    {
        GenerateConfigMode.Source when sourceTables is not null => _generator.GenerateFromSource(sourceTables, options),
        GenerateConfigMode.Template => _generator.GenerateTemplate(options),
        GenerateConfigMode.Registry when projectRoot is not null && metadata is not null => _generator.Generate(projectRoot, metadata, options),
        _ => throw new InvalidOperationException($"Unexpected generate-config mode/state: {mode}")
    };

    protected override void RenderSummary(DataMigrationConfigGenerationResult info)
    {
        ConsoleExtensions.Header(this.Console, "Cloud Data Migration Configuration Generated");
        ConsoleExtensions.Spacing(this.Console);
        var table = ConsoleFormatters.CreateTable()
            .AddColumn(new TableColumn(ConsoleFormatters.Bold("Setting")).Width(20))
            .AddColumn(new TableColumn(ConsoleFormatters.Bold("Value")));
        // Optional rows (connection, affinity, partition columns) are left out when blank or zero.
        // For example, 3 partitioned tables out of 10 shows as "3 of 10 tables".
        if (!string.IsNullOrWhiteSpace(info.SourceConnection))
        {
            ConsoleFormatters.AddConfigRow(table, "Source Connection", info.SourceConnection);
        }
        ConsoleFormatters.AddConfigRow(table, "Tables", info.TableCount.ToString());
        ConsoleFormatters.AddConfigRow(table, "Sync Strategy", info.SyncStrategy);
        ConsoleFormatters.AddConfigRow(table, "Extraction", info.ExtractionStrategy);
        if (!string.IsNullOrWhiteSpace(info.Affinity))
        {
            ConsoleFormatters.AddConfigRow(table, "Affinity", info.Affinity);
        }
        if (info.TablesWithPartitionColumn > 0)
        {
            ConsoleFormatters.AddConfigRow(table, "Partition Columns", $"{info.TablesWithPartitionColumn} of {info.TableCount} tables");
        }
        ConsoleFormatters.AddConfigRow(table, "Output", info.OutputPath);
        this.Console.Write(table);
        ConsoleExtensions.Spacing(this.Console);
        ConsoleExtensions.SuccessPanel(this.Console, $"Configuration written to {info.OutputPath}", null);
    }

    /// <summary>
    /// The two flags record whether a template was written and whether tables came from source
    /// inference; Registry mode sets both to false.
    /// </summary>
    protected override object BuildJsonResult(DataMigrationConfigGenerationResult info, GenerateConfigMode mode) => new CloudGenerateMigrationConfigJsonResult(
        info.OutputPath,
        info.TableCount,
        info.Affinity,
        info.SyncStrategy,
        info.ExtractionStrategy,
        info.TablesWithPartitionColumn,
        mode == GenerateConfigMode.Template,
        info.SourceConnection,
        mode == GenerateConfigMode.Source);
}
