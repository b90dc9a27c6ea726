/*
 * Runs a "generate config" command from start to finish. It checks the source-language and
 * source-connection flags, picks a mode (template, source inference or project registry), resolves
 * the output path and asks before overwriting, loads database bindings, and then lets the subclass
 * build options and generate. Subclasses supply settings accessors, option building, generation
 * and rendering through abstract and virtual hooks. ResolveDatabaseBindings must run before
 * BuildOptions, because it fills the binding properties that ResolveProjectTargetDefaults and the
 * options read. Tables are enumerated over a live source connection only in source mode, and
 * results go either to the JSON envelope or to a console summary.
 */
using Snowflake.SnowConvert.Cli.Commands.TestGen;
using Snowflake.SnowConvert.Cli.Console.Formatting;
using Snowflake.SnowConvert.Cli.Services.CodeDeployment;
using Snowflake.SnowConvert.Cli.Services.Connection;
using Snowflake.SnowConvert.Databases.Abstractions;
using Snowflake.SnowConvert.Databases.Abstractions.Models;
using Snowflake.SnowConvert.Jobs.Orchestrators.CodeDeployment.Models;
using Snowflake.SnowConvert.Jobs.Services.Credentials.Models;
using Snowflake.SnowConvert.Jobs.Services;
using Snowflake.SnowConvert.Jobs.Services.Data;
using Snowflake.SnowConvert.Jobs.Services.Project.Models;
using Snowflake.SnowConvert.Results;
using Spectre.Console;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using CliConstants = Snowflake.SnowConvert.Cli.Infrastructure.Constants.CliConstants;
using CommandContext = Spectre.Console.Cli.CommandContext;
using CommandSettings = Spectre.Console.Cli.CommandSettings;
using ConsoleExtensions = Snowflake.SnowConvert.Cli.Console.Formatting.ConsoleExtensions;

namespace Snowflake.SnowConvert.Cli.Commands.Data.Configuration;

/// <summary>
/// TSettings are the parsed CLI settings, TOptions is what BuildOptions produces and Generate
/// consumes, and TResult is what Generate returns for rendering or JSON output.
/// </summary>
public abstract class GenerateConfigCommandBase<TSettings, TOptions, TResult>(
    CommandDependencies dependencies,
    ISourceObjectEnumerator sourceObjectEnumerator,
    IDatabaseBindingsFileReader databaseBindingsFileReader
) : SimpleCommandBase<TSettings>(dependencies) where TSettings : CommandSettings
{
    private readonly IConnectionResolver _connectionResolver = dependencies.ConnectionResolver;
    private readonly ISourceObjectEnumerator _sourceObjectEnumerator = sourceObjectEnumerator;
    private readonly IDatabaseBindingsFileReader _databaseBindingsFileReader = databaseBindingsFileReader;

    /// <summary>
    /// Target-section bindings from --database-bindings. They are set only by
    /// ResolveDatabaseBindings and stay null when no path is given or the file has no target
    /// section.
    /// </summary>
    protected IReadOnlyDictionary<string, string>? ResolvedTargetDatabaseBindings { get; private set; }

    /// <summary>
    /// Source-section bindings, read from the same resolved file as the target section. The value
    /// is null when that section is missing, empty or fails to read, and is never an empty
    /// dictionary.
    /// </summary>
    protected IReadOnlyDictionary<string, string>? ResolvedSourceDatabaseBindings { get; private set; }

    /// <summary>
    /// The command's default config path, used by
    /// <see cref="GenerateConfigOutputResolver.Resolve(string, bool, string)"/> when a template is written outside a project.
    /// </summary>
    protected abstract string DefaultConfigPath { get; }

    /// <summary>
    /// The segments of the matching <c>run</c> command shown in the "Next steps" block after a template is written;
    /// they are joined after <c>scai</c> with single spaces
    /// (e.g. <c>["extract", "start"]</c> renders as <c>scai extract start</c>).
    /// </summary>
    protected abstract string[] TemplateNextStepsSegments { get; }

    /// <summary>
    /// These settings hooks default to null, which the flow treats as an absent flag: no source
    /// language, no bindings file, no target database and no source connection.
    /// </summary>
    protected virtual string? GetSourceLanguageFromSettings(TSettings settings) => null;
    protected virtual string? GetDatabaseBindingsPathFromSettings(TSettings settings) => null;
    protected virtual string? GetTargetDatabaseFromSettings(TSettings settings) => null;
    protected virtual string? GetSourceConnectionFromSettings(TSettings settings) => null;

    protected abstract TOptions BuildOptions(TSettings settings, string output);

    protected sealed override async Task<Result> ExecuteCommandAsync(CommandContext context, TSettings settings, CancellationToken cancellationToken)
    {
        var sourceLanguageRaw = GetSourceLanguageFromSettings(settings);
        var sourceConnection = GetSourceConnectionFromSettings(settings);

        // `--source-connection` without `--source-language` has no dialect to enumerate the source catalog under.
        // Fail fast rather than silently generating the template. A blank `--source-language` still counts as absent.
        if (!string.IsNullOrWhiteSpace(sourceConnection) && string.IsNullOrWhiteSpace(sourceLanguageRaw))
        {
            return Result.Failure("CNX0018");
        }

        // This subclass hook returns false unless overridden, so by default a source language
        // never forces template mode.
        var templateWritesWithoutProject = WritesTemplateForSourceLanguage(sourceLanguageRaw);
        // Projects whose dialect only supports data validation always produce a template.
        var templateWritesEvenInsideProject = ProjectMetadata is not null
            && Databases.Abstractions.DatabaseCapabilities.DataValidationOnlyDialects.Contains(ProjectMetadata.SourceDialect);
        // A source language inside a project whose metadata loaded is rejected unless both
        // template conditions hold: the subclass writes a template for this language and the
        // project's dialect is validation-only.
        if (!string.IsNullOrWhiteSpace(sourceLanguageRaw)
            && ProjectRoot is not null
            && ProjectMetadata is not null
            && !(templateWritesWithoutProject && templateWritesEvenInsideProject))
        {
            return Result.Failure("CNX0036");
        }

        // Precedence: template opt-in, then `--source-language`, then the project's registry.
        var mode = templateWritesWithoutProject || templateWritesEvenInsideProject
            ? GenerateConfigMode.Template
            : !string.IsNullOrWhiteSpace(sourceLanguageRaw)
                ? GenerateConfigMode.Source
                : ProjectRoot is not null && ProjectMetadata is not null
                    ? GenerateConfigMode.Registry
                    : GenerateConfigMode.Template;
        // Modes by example: no language inside a project with an ordinary dialect gives Registry,
        // a language outside a project gives Source, and neither gives Template. Only a template
        // written outside any project may shorten the default path to a bare file name.
        var output = GenerateConfigOutputResolver.Resolve(GetOutputFromSettings(settings), mode == GenerateConfigMode.Template && ProjectRoot is null, DefaultConfigPath);

        var fullPath = Path.GetFullPath(output);
        // The prompt is skipped with -y or in JSON mode, so those runs overwrite without asking.
        // Declining returns success without writing anything.
        if (File.Exists(fullPath)
            && !GetYesFromSettings(settings)
            && !JsonEnvelope.IsActive
            && !ConsoleExtensions.ConfirmRequired(this.Console, $"Output file already exists at '{fullPath}'. Overwrite? (re-run with '-y' to skip this prompt)"))
        {
            return Result.Success();
        }

        // Resolve `--database-bindings` before building the options.
        var bindingsResult = ResolveDatabaseBindings(settings);
        if (!bindingsResult.Ok)
        {
            return bindingsResult;
        }

        // Options are built only after bindings succeed, because subclasses read
        // ResolvedTargetDatabaseBindings, directly and through ResolveProjectTargetDefaults, while
        // building them.
        var options = BuildOptions(settings, output);

        // --where only filters the project registry, so in Source and Template modes it produces a
        // warning rather than a failure.
        if (mode is GenerateConfigMode.Source or GenerateConfigMode.Template
            && !string.IsNullOrWhiteSpace(GetWhereFromSettings(settings)))
        {
            var whenIgnored = mode == GenerateConfigMode.Source
                ? "ignored during source inference; every table from the source connection is included"
                : "ignored when there is no code unit registry to filter; generating a placeholder template";
            EmitWarning("GENCONFIG_WHERE_IGNORED", $"--where is {whenIgnored}.");
        }

        IReadOnlyList<ObjectMetadataDto>? sourceTables = null;
        // Only Source mode contacts the source database. The null check just narrows the type,
        // since Source mode already implies a non-blank language.
        if (mode == GenerateConfigMode.Source && sourceLanguageRaw is not null)
        {
            var sourceLanguage = sourceLanguageRaw;
            var sourceTablesResult = await ResolveAndEnumerateSourceTablesAsync(sourceLanguage, sourceConnection, cancellationToken);
            if (!sourceTablesResult.Ok)
            {
                return Result.Failure(sourceTablesResult.Error);
            }
            sourceTables = sourceTablesResult.Data;
        }

        // Registry and Template modes receive null for sourceTables.
        var result = Generate(mode, ProjectRoot, ProjectMetadata, sourceTables, options);

        if (!result.Ok)
        {
            return Result.Failure(result.Error);
        }

        var info = result.Data;
        // In JSON mode only the structured result is set; the summary and next-steps block are
        // printed only on the console path.
        if (JsonEnvelope.IsActive)
        {
            JsonEnvelope.SetResult(BuildJsonResult(info, mode));
        }
        else
        {
            RenderSummary(info);
            if (mode == GenerateConfigMode.Template)
            {
                // Next steps are shown only for templates, since only those contain placeholders
                // to replace.
                RenderTemplateNextSteps(GetOutputPathFromResult(info), TemplateNextStepsSegments);
            }
        }

        return Result.Success();
    }

    protected virtual bool WritesTemplateForSourceLanguage(string? sourceLanguage) => false;

    private async Task<Result<IReadOnlyList<ObjectMetadataDto>>> ResolveAndEnumerateSourceTablesAsync(
        string sourceLanguage,
        string? sourceConnection,
        CancellationToken cancellationToken
    )
    {
        // Two cases share CNX0019: a name that does not parse, and a parsed dialect that has no
        // database type.
        var parsedDialect = sourceLanguage.ParseDialect();
        if (parsedDialect is not { } dialect || dialect.ToDbType() is null)
        {
            return Result<IReadOnlyList<ObjectMetadataDto>>.Failure(
                "CNX0019",
                ("sourceLanguage", sourceLanguage));
        }

        // A subclass that narrows its supported set rejects a parseable-but-unsupported dialect here, before the
        // connection step.
        var supported = SupportedLanguages;
        // A null SupportedLanguages set means no narrowing. A subclass may supply its own error
        // code, otherwise CNX0019 is used.
        if (supported is not null && !supported.Contains(dialect))
        {
            return Result<IReadOnlyList<ObjectMetadataDto>>.Failure(
                UnsupportedLanguageError ?? "CNX0019",
                ("SourceLanguage", dialect.ToString()), ("SupportedLanguages", SupportedLanguagesDisplayString));
        }

        var connectionResult = await _connectionResolver.ResolveSourceConnectionAsync(sourceConnection, dialect);
        if (!connectionResult.Ok)
        {
            return Result<IReadOnlyList<ObjectMetadataDto>>.Failure(connectionResult.Error);
        }

        // The connection yields the catalog name and database type, which together form the
        // credentials id used for table enumeration.
        var (catalogName, dbType) = connectionResult.Data;
        var credentialsId = new QualifiedCredentialsId(dbType, catalogName);

        var enumerationResult = await _sourceObjectEnumerator.EnumerateTablesAsync(credentialsId, cancellationToken);
        if (!enumerationResult.Ok)
        {
            return Result<IReadOnlyList<ObjectMetadataDto>>.Failure(enumerationResult.Error);
        }

        return Result<IReadOnlyList<ObjectMetadataDto>>.Success(enumerationResult.Data);
    }

    /// <summary>
    /// The output path is markup-escaped because it could contain brackets, while the run segments
    /// are inserted unescaped. For example, data, migrate, start renders as "scai data migrate
    /// start".
    /// </summary>
    protected void RenderTemplateNextSteps(string outputPath, params string[] runCommandSegments)
    {
        ConsoleExtensions.Spacing(this.Console);
        this.Console.MarkupLine("Next steps:");
        this.Console.MarkupLine($"  1. Edit [bold]{outputPath.EscapeMarkup()}[/] and replace all [yellow]<PLACEHOLDER>[/] values");
        this.Console.MarkupLine($"  2. Run: [bold]scai {string.Join(" ", runCommandSegments)}[/]");
    }

    /// <summary>
    /// Generate must handle every mode the base can pick; sourceTables is non-null only in Source
    /// mode.
    /// </summary>
    protected abstract Result<TResult> Generate(GenerateConfigMode mode, string? projectRoot, ProjectMetadata? metadata, IReadOnlyList<ObjectMetadataDto>? sourceTables, TOptions options);
    protected abstract void RenderSummary(TResult info);
    protected abstract object BuildJsonResult(TResult info, GenerateConfigMode mode);
    protected abstract string GetOutputFromSettings(TSettings settings);
    protected abstract bool GetYesFromSettings(TSettings settings);
    protected abstract string GetWhereFromSettings(TSettings settings);
    protected abstract string GetOutputPathFromResult(TResult result);

    /// <summary>
    /// Derives the (target database, target schema) defaults a generated template seeds.
    /// The project's metadata wins field by field; otherwise the database comes from the <c>defaultdb</c> binding,
    /// then from the resolved Snowflake connection, and the schema comes from the connection.
    /// When the connection's database differs from the bound <c>defaultdb</c> database and the project names no
    /// database, a warning is emitted.
    /// </summary>
    protected (string? Database, string? Schema) ResolveProjectTargetDefaults()
    {
        // Connection values are used only once Snowflake connection resolution has completed.
        // Before that, both the mismatch warning and the connection fallbacks are skipped.
        var connection = IsSnowflakeConnectionResolutionCompleted ? ResolvedSnowflakeCredentials : null;
        var boundPlaceholder = BoundPlaceholderDatabase();
        // Example: the project names no database, defaultdb is bound to "PROD" and the connection
        // database is " dev ". The trimmed "dev" differs from "PROD" case-insensitively, so the
        // warning fires; "prod" would not.
        if (boundPlaceholder is not null
            && !string.IsNullOrWhiteSpace(connection?.Database)
            && string.IsNullOrWhiteSpace(ProjectMetadata?.SnowflakeDatabase)
            && !string.Equals(connection.Database.Trim(), boundPlaceholder, StringComparison.OrdinalIgnoreCase))
        {
            EmitWarning("GENCONFIG_CONNECTION_DATABASE_NOT_BOUND",
                $"The Snowflake connection's database '{connection.Database.Trim()}' differs from " +
                $"'{boundPlaceholder}', which --database-bindings binds " +
                $"'defaultdb' to. Tables that name no database " +
                $"target '{boundPlaceholder}'.");
        }
        // Continuing the example, the result is ("PROD", connection schema). A non-blank project
        // database or schema replaces its value, and the connection database is the fallback only
        // when defaultdb has no binding.
        return (CoalesceNonBlank(ProjectMetadata?.SnowflakeDatabase, boundPlaceholder ?? connection?.Database),
                CoalesceNonBlank(ProjectMetadata?.SnowflakeSchema, connection?.Schema));
    }

    private string? BoundPlaceholderDatabase()
    {
        var binding = TargetDatabaseBindingResolver.FindBinding(
            "defaultdb", ResolvedTargetDatabaseBindings);
        // A blank mapping counts as no binding; a non-blank one is trimmed before use.
        return string.IsNullOrWhiteSpace(binding) ? null : binding.Trim();
    }

    /// <summary>
    /// Returns primary unless it is blank, then fallback unless it is blank, else null. For
    /// example, (" ", "DB") gives "DB" and (" ", "") gives null. Values are returned untrimmed.
    /// </summary>
    private static string? CoalesceNonBlank(string? primary, string? fallback) =>
        string.IsNullOrWhiteSpace(primary) ? (string.IsNullOrWhiteSpace(fallback) ? null : fallback) : primary;

    private Result ResolveDatabaseBindings(TSettings settings)
    {
        var bindingsPath = GetDatabaseBindingsPathFromSettings(settings);
        // With no bindings path, both binding properties are left unset and the command continues.
        if (string.IsNullOrWhiteSpace(bindingsPath))
        {
            return Result.Success();
        }

        // The preflight locates the file and reads its Snowflake target section, and any failure
        // here fails the whole command.
        var bindingsFileResult = DatabaseBindingsPreflight.ResolveFile(_databaseBindingsFileReader, bindingsPath, DeployTarget.Snowflake, ProjectRoot);
        if (!bindingsFileResult.Ok)
        {
            return Result.Failure(bindingsFileResult.Error);
        }
        // No target section: nothing to bind.
        if (bindingsFileResult.Data is null)
        {
            return Result.Success();
        }

        // The resolved path replaces the raw setting so that the source section is read from the
        // same file as the target section.
        bindingsPath = bindingsFileResult.Data.Path;
        ResolvedTargetDatabaseBindings = bindingsFileResult.Data.Section;

        // Source section is optional: a missing or empty section yields null, not an empty dictionary.
        var sourceSectionResult = _databaseBindingsFileReader.Read(bindingsPath, DeployTarget.Source);
        // A failed source-section read is treated as no source bindings instead of failing the
        // command.
        ResolvedSourceDatabaseBindings = sourceSectionResult is { Ok: true, Data: { Count: > 0 } sourceSection } ? sourceSection : null;

        // The bindings are still stored in this case; only a warning is emitted.
        if (!string.IsNullOrWhiteSpace(GetTargetDatabaseFromSettings(settings)))
        {
            EmitWarning("GENCONFIG_BINDINGS_IGNORED",
                "--database-bindings is ignored for the target database because --target-database was also supplied, which overrides every table.");
        }

        // A binding that maps a name to itself, compared case-insensitively (for example sales to
        // SALES), is flagged as probably unedited. Each such binding warns, and none fails the
        // command.
        foreach (var (binding, mapped) in bindingsFileResult.Data.Section)
        {
            if (string.Equals(binding, mapped, StringComparison.OrdinalIgnoreCase))
            {
                EmitWarning("GENCONFIG_BINDING_UNEDITED",
                    $"Binding '{binding}' resolves to '{mapped}', which looks like an " +
                    "unedited value from database-bindings.yaml. Did you forget to edit it to the real target database name?");
            }
        }
        return Result.Success();
    }

    /// <summary>
    /// Public names for the warning codes emitted above; each value matches a literal passed to
    /// EmitWarning.
    /// </summary>
    public static class WarningCodes
    {
        public const string DatabaseBindingsIgnored = "GENCONFIG_BINDINGS_IGNORED";
        public const string DatabaseBindingLooksUnedited = "GENCONFIG_BINDING_UNEDITED";
        public const string WhereIgnored = "GENCONFIG_WHERE_IGNORED";
        public const string ConnectionDatabaseNotBound = "GENCONFIG_CONNECTION_DATABASE_NOT_BOUND";
    }
}

/// <summary>
/// Decides which file a generate-config command actually writes to.
/// </summary>
/// <seealso cref="CliConstants.DefaultDataMigrationConfigPath"/>
public static class GenerateConfigOutputResolver
{
    /// <param name="requestedOutput">The <c>--output</c> value as authored.</param>
    /// <param name="isTemplate">True when a <c>&lt;PLACEHOLDER&gt;</c> template is written outside a project.</param>
    /// <param name="defaultOutput">The command's own default config path.</param>
    /// <returns>
    /// The file name of <paramref name="defaultOutput"/> alone when a template is written and the requested output is
    /// the default path; otherwise <paramref name="requestedOutput"/>.
    /// </returns>
    public static string Resolve(string requestedOutput, bool isTemplate, string defaultOutput)
    {
        // Separators are normalized to '/' before an ordinal, case-sensitive comparison. So
        // "cfg\x.yaml" matches "cfg/x.yaml", but "Cfg/x.yaml" does not.
        var isTheDefault = string.Equals(requestedOutput.Replace('\\', '/'), defaultOutput.Replace('\\', '/'), StringComparison.Ordinal);
        // Example: a template requested at a default of "cfg/x.yaml" becomes "x.yaml", which is
        // later resolved against the current directory. Any other request, or any non-template,
        // keeps the requested path.
        return isTemplate && isTheDefault ? Path.GetFileName(defaultOutput.Replace('\\', '/')) : requestedOutput;
    }
}
