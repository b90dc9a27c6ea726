/*
 * Generates a data validation config through the shared generate-config base. This subclass
 * supplies the settings accessors, the supported dialects, the options record for the generator,
 * and the console and JSON output. Generate receives a mode (registry, live source tables or
 * template) and dispatches it to the matching method of the injected
 * IDataValidationConfigGenerator. BuildOptions fills project-derived defaults, such as the source
 * dialect when no --source-language is given. The command can run without a project.
 */
using Spectre.Console;
using Spectre.Console.Cli;
using Snowflake.SnowConvert.Cli.Infrastructure.Constants;
using Snowflake.SnowConvert.Cli.Services.CodeDeployment;
using Snowflake.SnowConvert.Cli.Console.Formatting;
using Snowflake.SnowConvert.Jobs.Services.Data;
using Snowflake.SnowConvert.Jobs.Services.Project.Models;
using Snowflake.SnowConvert.Databases.Abstractions;
using Snowflake.SnowConvert.Databases.Abstractions.Models;

namespace Snowflake.SnowConvert.Cli.Commands.Data.Configuration;

/// <summary>
/// Cloud command to generate a data validation configuration.
/// </summary>
public class GenerateDataValidationConfigCommand
    : GenerateConfigCommandBase<GenerateDataValidationConfigCommandSettings, DataValidationConfigGenerationOptions, DataValidationConfigGenerationResult>
{
    /// <summary>
    /// Builds the actual config; this class only chooses which of its three methods to call.
    /// </summary>
    private readonly IDataValidationConfigGenerator _generator;

    public GenerateDataValidationConfigCommand(
        CommandDependencies dependencies,
        IDataValidationConfigGenerator generator,
        ISourceObjectEnumerator sourceObjectEnumerator,
        IDatabaseBindingsFileReader databaseBindingsFileReader)
        : base(dependencies, sourceObjectEnumerator, databaseBindingsFileReader)
    {
        _generator = generator;
    }

    protected override string CommandName => "CloudGenerateValidationConfig";

    protected override bool RequiresProject => false;

    protected override SnowflakeResolutionPolicy SnowflakePolicy => SnowflakeResolutionPolicy.LocalMetadataOptional;

    protected override IReadOnlySet<SourceDialect> SupportedLanguages => DatabaseCapabilities.DataValidationDialects;

    protected override string SupportedLanguagesDisplayString => DatabaseCapabilities.DataValidationDialectsDisplayString;

    /// <summary>
    /// Code used for a dialect outside SupportedLanguages.
    /// </summary>
    protected override string UnsupportedLanguageError => "CDV0010";

    /// <summary>
    /// Returns true only for dialects in DataValidationOnlyDialects, so those get a template even
    /// though a source language was given. A blank string returns false before any parsing. An
    /// unparseable value yields no dialect and Unknown is excluded explicitly, so both also return
    /// false. For example, '  ' stops at the first check, and a value that parses to Unknown stops
    /// at the second.
    /// </summary>
    protected override bool WritesTemplateForSourceLanguage(string sourceLanguage)
    {
        if (string.IsNullOrWhiteSpace(sourceLanguage))
        {
            return false;
        }

        var parsed = sourceLanguage.ParseDialect();
        return parsed.HasValue &&
               parsed.Value != SourceDialect.Unknown &&
               DatabaseCapabilities.DataValidationOnlyDialects.Contains(parsed.Value);
    }

    protected override string DefaultConfigPath => CliConstants.DefaultDataValidationConfigPath;

    /// <summary>
    /// The nullable element type allows missing segments; these three form the 'data validate
    /// start' step named after a template is written.
    /// </summary>
    protected override string?[] TemplateNextStepsSegments => ["data", "validate", "start"];

    protected override string? GetSourceLanguageFromSettings(GenerateDataValidationConfigCommandSettings settings)
        => settings.SourceLanguage;

    protected override string? GetSourceConnectionFromSettings(GenerateDataValidationConfigCommandSettings settings)
        => settings.SourceConnection;

    protected override string? GetOutputFromSettings(GenerateDataValidationConfigCommandSettings settings)
        => settings.Output;

    protected override bool GetYesFromSettings(GenerateDataValidationConfigCommandSettings settings)
        => settings.Yes;

    protected override string? GetWhereFromSettings(GenerateDataValidationConfigCommandSettings settings)
        => settings.Where;

    protected override string GetOutputPathFromResult(DataValidationConfigGenerationResult result) => result.OutputPath;

    /// <summary>
    /// Command-line values take priority over project defaults. SourceLanguage falls back to the
    /// project's dialect only when --source-language is absent, and null metadata leaves it null.
    /// Target database and schema defaults come from ResolveProjectTargetDefaults, while an
    /// explicit Database and Schema are passed separately beside them.
    /// </summary>
    protected override DataValidationConfigGenerationOptions BuildOptions(
        GenerateDataValidationConfigCommandSettings settings,
        string output)
    {
        var (targetPlatform, validationName) = ResolveProjectTargetDefaults();

        return new DataValidationConfigGenerationOptions(
            Where: settings.Where,
            Output: output,
            Affinity: ProjectMetadata.ResolveEffectiveAffinity(settings.Affinity),
            Database: settings.Database,
            Schema: settings.Schema,
            SourceConnection: settings.SourceConnection,
            SourceLanguage: settings.SourceLanguage ?? ProjectMetadata?.SourceDialect.ToString(),
            TargetDatabaseBindings: ResolvedTargetDatabaseBindings,
            SourceDatabaseBindings: ResolvedSourceDatabaseBindings,
            DefaultTargetDatabase: targetPlatform,
            DefaultTargetSchema: validationName,
            ExtractionStrategy: settings.ExtractionStrategy,
            ObjectStore: settings.ObjectStore,
            ProjectRoot: ProjectRoot,
            Iceberg: settings.IsIceberg,
            SyncStrategy: settings.SyncStrategy,
            Sync: settings.ToSyncOptions());
    }

    protected override string? GetDatabaseBindingsPathFromSettings(GenerateDataValidationConfigCommandSettings settings)
        => settings.DatabaseBindingsPath;

    protected override string? GetTargetDatabaseFromSettings(GenerateDataValidationConfigCommandSettings settings)
        => settings.Database;

    /// <summary>
    /// Each arm also checks the state its generator method needs: Source with null tables, or
    /// Registry without a project root or metadata, falls through to the throw instead of calling
    /// the generator with missing input.
    /// </summary>
    protected override Results.Result<DataValidationConfigGenerationResult> Generate(
        GenerateConfigMode mode,
        string? projectRoot,
        ProjectMetadata? metadata,
        IReadOnlyList<ObjectMetadataDto>? sourceTables,
        DataValidationConfigGenerationOptions options)
    {
        Results.Result<DataValidationConfigGenerationResult> result = mode switch
        {
            GenerateConfigMode.Source when sourceTables is not null => _generator.GenerateFromSource(sourceTables, options),
            GenerateConfigMode.Template => _generator.GenerateTemplate(options),
            GenerateConfigMode.Registry when projectRoot is not null && metadata is not null
                => _generator.Generate(projectRoot, metadata, options),
            _ => throw new InvalidOperationException($"Unexpected generate-config mode/state: {mode}"),
        };

        return result;
    }

    /// <summary>
    /// The Source Connection, Views and Affinity rows appear only when set, and a view count of 0
    /// hides Views. Tables is always shown, even at 0.
    /// </summary>
    protected override void RenderSummary(DataValidationConfigGenerationResult info)
    {
        Console.Header("Cloud Data Validation Configuration Generated");
        Console.Spacing();

        var table = ConsoleFormatters.CreateTable()
            .AddColumn(new TableColumn(ConsoleFormatters.Bold("Setting")).Width(20))
            .AddColumn(new TableColumn(ConsoleFormatters.Bold("Value")));

        if (!string.IsNullOrWhiteSpace(info.SourceConnection))
        {
            ConsoleFormatters.AddConfigRow(table, "Source Connection", info.SourceConnection);
        }

        ConsoleFormatters.AddConfigRow(table, "Source Platform", info.SourcePlatform);
        ConsoleFormatters.AddConfigRow(table, "Tables", info.TableCount.ToString());

        if (info.ViewCount > 0)
        {
            ConsoleFormatters.AddConfigRow(table, "Views", info.ViewCount.ToString());
        }

        if (!string.IsNullOrWhiteSpace(info.Affinity))
        {
            ConsoleFormatters.AddConfigRow(table, "Affinity", info.Affinity);
        }

        ConsoleFormatters.AddConfigRow(table, "Output", info.OutputPath);

        Console.Write(table);
        Console.Spacing();
        Console.SuccessPanel($"Configuration written to {info.OutputPath}");
    }

    /// <summary>
    /// IsTemplate and IsSource are derived from the mode, so a registry run reports both as false.
    /// </summary>
    protected override object BuildJsonResult(DataValidationConfigGenerationResult info, GenerateConfigMode mode)
        => new CloudGenerateValidationConfigJsonResult(
            info.OutputPath,
            info.TableCount,
            info.SourcePlatform,
            info.Affinity,
            IsTemplate: mode == GenerateConfigMode.Template,
            SourceConnection: info.SourceConnection,
            IsSource: mode == GenerateConfigMode.Source,
            ViewCount: info.ViewCount);
}
