/*
 * Turns test-generation options into the input for a testing orchestration run. BuildInputAsync
 * resolves the source and target credentials through the base class, has the validation database
 * patcher adjust project settings, and narrows the units through the code unit registry when a
 * filter is given. Each step returns a Result, and the first failure ends the build with that
 * error. BuildIsolationDoctorInputAsync is a shorter path that resolves only a target. Both paths
 * name the target connection after its credentials id and take the session id from the startup
 * options.
 */
using System.IO.Abstractions;
using Snowflake.SnowConvert.Jobs.Controller.Configuration;
using Snowflake.SnowConvert.Jobs.Orchestrators.CSnakes;
using Snowflake.SnowConvert.Jobs.Orchestrators.DataValidation.CSnakes.Models;
using Snowflake.SnowConvert.Jobs.Orchestrators.TestGeneration.CSnakes.Models;
using Snowflake.SnowConvert.Jobs.Orchestrators.TestGeneration.Models;
using Snowflake.SnowConvert.Jobs.Services.Credentials;
using Snowflake.SnowConvert.Jobs.Services.Credentials.Models;
using Snowflake.SnowConvert.CodeUnitRegistry;
using Snowflake.SnowConvert.Jobs.Services.CodeRegistry;
using Snowflake.SnowConvert.Results;

namespace Snowflake.SnowConvert.Jobs.Orchestrators.TestGeneration.CSnakes;

/// <summary>
/// SnowConvert-specific CSnakes input builder for testing orchestration.
/// Handles TestGenerationOptions → CSnakesTestingInput transformation.
/// </summary>
public class CSnakesTestingInputBuilder
    : CSnakesInputBuilderBase,
        ICSnakesTestingInputBuilder
{
    /// <summary>
    /// Supplies the session id placed on every input this class builds.
    /// </summary>
    private readonly StartupOptions _startupOptions;

    /// <summary>
    /// Used only in BuildInputAsync, after credentials are resolved and before the registry lookup,
    /// so a patch failure means the registry is never queried.
    /// </summary>
    private readonly ValidationDatabasePatcher _validationDatabasePatcher;
    /// <summary>
    /// Queried only when the options carry a non-blank Where filter.
    /// </summary>
    private readonly ICodeUnitRegistryProvider _registryProvider;

    public CSnakesTestingInputBuilder(
        ICredentialsManager credentialsManager,
        StartupOptions startupOptions,
        ValidationDatabasePatcher validationDatabasePatcher,
        ICodeUnitRegistryProvider registryProvider)
        : base(credentialsManager, "testing orchestration")
    {
        _registryProvider = registryProvider;
        _startupOptions = startupOptions;
        _validationDatabasePatcher = validationDatabasePatcher;
    }

    /// <summary>
    /// Builds a CSnakesTestingInput from TestGenerationOptions.
    /// Transforms SnowConvert-specific concepts to generic format:
    /// - SourceCredentialsId → Source (via credentials resolution)
    /// - TargetCredentialsId → Target (via credentials resolution)
    /// - ExplicitValidationDatabase → patch __settings__.toml
    /// - SessionId → SessionId
    /// </summary>
    public virtual async Task<Result<CSnakesTestingInput>> BuildInputAsync(
        TestGenerationOptions options
    )
    {
        // Each stays null when its credentials id is absent, so the input can carry neither
        // connection. With no target, the validation database can come only from the explicit
        // override.
        SourceConnection? source = null;
        SnowflakeConnection? target = null;

        if (options.SourceCredentialsId is not null)
        {
            // A failure here is returned as is, and the target is not resolved.
            var sourceResult = await ResolveSourceAsync(options.SourceCredentialsId);
            if (!sourceResult.Ok)
            {
                return Result<CSnakesTestingInput>.Failure(sourceResult.Error);
            }

            source = sourceResult.Data;
        }

        if (options.TargetCredentialsId is not null)
        {
            // TargetDatabase is passed as the override. The resulting connection's Database is the
            // fallback for the validation database below.
            var targetResult = await ResolveNamedTargetAsync(
                options.TargetCredentialsId,
                options.TargetDatabase
            );
            if (!targetResult.Ok)
            {
                return Result<CSnakesTestingInput>.Failure(targetResult.Error);
            }

            target = targetResult.Data;
        }

        // Resolve the database the validation schema lands in: an explicit
        // override wins; otherwise it's the target's own database.
        string? validationDatabase =
            options.ExplicitValidationDatabase ?? target?.Database;

        // Called on every build, even when both the override and the target database are null, in
        // which case null is passed through.
        var patchResult = _validationDatabasePatcher.PatchIfMissing(
            options.ProjectRoot,
            validationDatabase
        );
        if (!patchResult.Ok)
        {
            return Result<CSnakesTestingInput>.Failure(patchResult.Error);
        }

        // --where is evaluated by the registry (the syntax of 'scai code deploy --where'); the runner
        // keeps the units it selects.
        List<string>? unitIds = null;
        // A blank or whitespace-only filter leaves UnitIds null. A filter that matches nothing
        // gives an empty list instead.
        if (!string.IsNullOrWhiteSpace(options.Where))
        {
            var found = _registryProvider.FindAll(options.ProjectRoot,
                new FindOptions { Filter = options.Where, IncludeDependencies = options.IncludeDependencies });
            if (!found.Ok)
            {
                return Result<CSnakesTestingInput>.Failure(found.Error);
            }
            // The registry's matches are reduced to their ids. For example, matches A and B yield
            // ["A", "B"], plus any dependencies the registry adds when IncludeDependencies is set.
            unitIds = found.Data!.Select(unit => unit.Id).ToList();
        }

        // The raw Where text travels alongside the UnitIds already resolved from it.
        var config = new TestingOrchestrationConfig
        {
            KeepBaselines = options.KeepBaselines,
            BaselineStage = options.BaselineStage,
            CreateSchema = options.CreateSchema,
            SchemaOnly = options.SchemaOnly,
            Where = options.Where,
            IncludeDependencies = options.IncludeDependencies,
            UnitIds = unitIds,
            Workers = options.Workers,
            ValidationDatabase = validationDatabase,
            SourceBindingWrappers = options.SourceBindingWrappers,
            DatabaseBindingsPath = options.DatabaseBindingsPath,
            SourceDatabaseBindings = options.SourceDatabaseBindings,
        };

        // Inject per-flag capability gates.
        options.ApplyTo(config);

        // An unmapped TestGenerationMode value throws ArgumentOutOfRangeException here instead of
        // returning a failure Result.
        return Result<CSnakesTestingInput>.Success(
            new CSnakesTestingInput
            {
                Mode = options.Mode switch
                {
                    TestGenerationMode.Capture => "capture",
                    TestGenerationMode.Validate => "validate",
                    TestGenerationMode.EtlValidate => "etl-validate",
                    _ => throw new ArgumentOutOfRangeException(nameof(options), options.Mode, "Unknown TestGenerationMode."),
                },
                ProjectRoot = options.ProjectRoot,
                SessionId = _startupOptions.SessionId,
                Source = source,
                Target = target,
                Config = config,
            }
        );
    }

    /// <summary>
    /// Source acceptance for this builder follows the source's own RequireTestingSupported check.
    /// </summary>
    protected override Result<SourceConnection> RequireSupportedSource(SourceConnection source)
    {
        return source.RequireTestingSupported();
    }

    /// <summary>
    /// Builds the input for the isolation doctor mode: no source is set and
    /// the target is resolved by its stored credentials id.
    /// </summary>
    public async Task<Result<CSnakesTestingInput>> BuildIsolationDoctorInputAsync(
        string projectRoot,
        QualifiedCredentialsId target
    )
    {
        // No database override is given, so the database stored with the credentials stands.
        var targetResult = await ResolveNamedTargetAsync(target);
        if (!targetResult.Ok)
        {
            return Result<CSnakesTestingInput>.Failure(targetResult.Error);
        }

        // Config is a default instance, so no filter, worker, baseline or validation-database
        // settings reach this mode, and Source is left unset.
        return Result<CSnakesTestingInput>.Success(
            new CSnakesTestingInput
            {
                Mode = "isolation-doctor",
                ProjectRoot = projectRoot,
                SessionId = _startupOptions.SessionId,
                Target = targetResult.Data,
                Config = new TestingOrchestrationConfig(),
            }
        );
    }

    /// <summary>
    /// Resolves target credentials and keeps the stored credentials id as the
    /// connection name.
    /// </summary>
    private async Task<Result<SnowflakeConnection>> ResolveNamedTargetAsync(
        QualifiedCredentialsId credentialsId,
        string? targetDatabaseOverride = null
    )
    {
        // A failed result is handed back unchanged.
        var result = await ResolveTargetAsync(credentialsId, targetDatabaseOverride);
        if (!result.Ok)
        {
            return result;
        }

        var connection = result.Data!;
        // Sets the name on the connection object returned by the base, using only the Id part of
        // the qualified credentials id.
        connection.ConnectionName = credentialsId.Id;
        return Result<SnowflakeConnection>.Success(connection);
    }
}
