using System.Threading.Tasks;
using Snowflake.SnowConvert.Jobs.Orchestrators.DataValidation.CSnakes;
using Snowflake.SnowConvert.Jobs.Orchestrators.DataValidation.CSnakes.Models;
using Snowflake.SnowConvert.Jobs.Services.Credentials;
using Snowflake.SnowConvert.Jobs.Services.Credentials.Models;
using Snowflake.SnowConvert.Results;

namespace Snowflake.SnowConvert.Jobs.Orchestrators.CSnakes;

/// <summary>
/// Template-method base for column/row <c>IDataValidationInput</c> builders.
/// Shared credential loading, cast against the focused capability interfaces
/// (<c>IDataValidationSourceConnection</c> / <c>IDataValidationTargetConnection</c>),
/// uniform unsupported-credentials failure, and target-dialect mapping live
/// here; subclasses contribute only the semantic source-kind allowlist
/// (<see cref="RequireSupportedSource"/>) and build their input from the
/// resolved connections.
/// </summary>
public abstract class CSnakesInputBuilderBase(ICredentialsManager credentialsManager, string purpose)
{
    /// <summary>
    /// Subclass hook: the semantic allowlist. Return the mapped source
    /// connection for supported CSnakes-backed source kinds, or a failure
    /// naming the unsupported kind (keep the subclass's error codes/wording).
    /// </summary>
    protected abstract Result<SourceConnection> RequireSupportedSource(SourceConnection source);

    /// <summary>Loads, casts to the capability view, and source-maps credentials in one step.</summary>
    protected async Task<Result<SourceConnection>> ResolveSourceAsync(QualifiedCredentialsId credentialsId)
    {
        var loaded = await LoadSourceAsync(credentialsId);
        // A load failure is rewrapped with its error so the caller sees the cast failure instead
        // of a mapping attempt.
        return loaded.Ok ? await MapSourceAsync(loaded.Data) : Result<SourceConnection>.Failure(loaded.Error);
    }

    /// <summary>Loads, casts, and maps target credentials into <see cref="SnowflakeConnection"/>.</summary>
    protected async Task<Result<SnowflakeConnection>> ResolveTargetAsync(QualifiedCredentialsId credentialsId, string targetDatabaseOverride)
    {
        var loaded = await LoadTargetAsync(credentialsId);
        // The override is applied only once the target credentials have loaded and passed the
        // capability cast.
        return loaded.Ok ? MapTarget(loaded.Data, targetDatabaseOverride) : Result<SnowflakeConnection>.Failure(loaded.Error);
    }

    /// <summary>Loads the source connection and casts it to <see cref="IDataValidationSourceConnection"/>.</summary>
    protected async Task<Result<IDataValidationSourceConnection>> LoadSourceAsync(QualifiedCredentialsId credentialsId)
    {
        var credentials = await credentialsManager.LoadCredentialsAsync(credentialsId);
        // The type test also rejects null credentials, since a null never matches the pattern;
        // they end up in the uniform unsupported failure.
        return credentials is IDataValidationSourceConnection provider
            ? Result<IDataValidationSourceConnection>.Success(provider)
            : Unsupported<IDataValidationSourceConnection>("Source", credentials, "IDataValidationSourceConnection");
    }

    /// <summary>Loads the target connection and casts it to <see cref="IDataValidationTargetConnection"/>.</summary>
    protected async Task<Result<IDataValidationTargetConnection>> LoadTargetAsync(QualifiedCredentialsId credentialsId)
    {
        var credentials = await credentialsManager.LoadCredentialsAsync(credentialsId);
        // Same cast rule as the source side: anything not implementing the target capability, null
        // included, fails with CNX0008.
        return credentials is IDataValidationTargetConnection provider
            ? Result<IDataValidationTargetConnection>.Success(provider)
            : Unsupported<IDataValidationTargetConnection>("Target", credentials, "IDataValidationTargetConnection");
    }

    /// <summary>
    /// Projects a loaded source connection (via its capability view) into a
    /// CSnakes source, then applies the semantic allowlist
    /// (<see cref="RequireSupportedSource"/>).
    /// </summary>
    protected async Task<Result<SourceConnection>> MapSourceAsync(IDataValidationSourceConnection provider)
    {
        var source = await provider.ToDataValidationSourceAsync();
        // Mapping failures pass through unchanged; the allowlist runs only on a successfully
        // mapped source.
        return source.Ok ? RequireSupportedSource(source.Data) : source;
    }

    /// <summary>Projects a loaded target connection (via its capability view) into the canonical Snowflake connection.</summary>
    protected static Result<SnowflakeConnection> MapTarget(
        IDataValidationTargetConnection provider,
        string targetDatabaseOverride)
        => DataValidationTargetMapper.TryMap(provider, targetDatabaseOverride);

    /// <summary>
    /// Uniform malformed-credentials failure: names the offending credential
    /// class and the capability interface its type must implement.
    /// </summary>
    private Result<T> Unsupported<T>(string side, DbCredentials credentials, string requiredInterface)
    {
        // When credentials are null the message says "null" instead of throwing while naming the
        // class.
        var kind = credentials?.GetType().Name ?? "null";
        // Both sides share code CNX0008; only the side label, class name and required interface
        // differ, and purpose comes from the subclass constructor.
        return Result<T>.Failure(
            "CNX0008",
            $"{side} credentials ({kind}) do not support {purpose}. The credential class must implement {requiredInterface}.");
    }
}
