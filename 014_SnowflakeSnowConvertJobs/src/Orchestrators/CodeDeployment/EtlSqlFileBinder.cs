using System.Diagnostics.CodeAnalysis;
using System.IO.Abstractions;
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.Jobs.Orchestrators.CodeDeployment.Models;
using Snowflake.SnowConvert.Jobs.Services.Etl;
using Snowflake.SnowConvert.Results;
using Snowflake.SnowConvert.Testing.Seed.Etl;

namespace Snowflake.SnowConvert.Jobs.Orchestrators.CodeDeployment;

/// <summary>
/// Rewrites the selected database bindings inside one output file while it is being deployed,
/// remembering the original text.
///
/// ETL output contains table references the converter cannot commit to a database, so it leaves
/// <c>{{DB::NAME}}</c> tokens in the SQL instead of choosing one. The database is selected by the
/// deploying user, which makes the substitution unknowable until the moment of deployment — and
/// the file on disk must be left exactly as it was converted.
/// </summary>
internal sealed class EtlSqlFileBinder
{
    readonly IFileSystem fileSystem;
    readonly ILogger logger;

    public EtlSqlFileBinder(IFileSystem fileSystem, ILogger logger)
    {
        this.fileSystem = fileSystem;
        this.logger = logger;
    }

    /// <summary>
    /// Reads the file and, when it references a bound database, rewrites that reference.
    /// Returns the original text so the file can be restored afterwards.
    /// </summary>
    public async Task<Result<BoundFile>> BindAsync(
        string filePath,
        string selectedDatabase,
        IReadOnlyDictionary<string, string>? databaseBindings,
        CancellationToken cancellationToken,
        IReadOnlyDictionary<string, string>? identityBindings = null)
    {
        string original;
        try
        {
            original = await fileSystem.File.ReadAllTextAsync(filePath, cancellationToken);
        }
        catch (Exception ex) when (ex is not OperationCanceledException)
        {
            // Cancellation propagates. Any other read error becomes a DEP0005 result, and no
            // BoundFile is returned, so there is nothing to restore.
            return Result<BoundFile>.Failure(FileFailure(filePath, ex.Message));
        }

        if (!TryRewrite(original, selectedDatabase, databaseBindings, out var rewritten, out var error, identityBindings))
            return Result<BoundFile>.Failure(FileFailure(filePath, error));

        // An unchanged file is not written. A null Original makes RestoreAsync a no-op for it.
        if (string.Equals(rewritten, original, StringComparison.Ordinal))
            return Result<BoundFile>.Success(new BoundFile(filePath, null));

        var bound = new BoundFile(filePath, original);
        try
        {
            await fileSystem.File.WriteAllTextAsync(filePath, rewritten, cancellationToken);
            return Result<BoundFile>.Success(bound);
        }
        catch (Exception ex)
        {
            // A write that partially succeeded must not leave the converted file broken.
            var restoration = await RestoreAsync(bound);
            // Restoration runs before the rethrow, so a cancelled write still attempts to put the
            // converter text back.
            if (ex is OperationCanceledException)
                throw;

            return Result<BoundFile>.Failure(
                IncludeRestorationFailure(
                    filePath,
                    Result.Failure(FileFailure(filePath, ex.Message)),
                    restoration).Error ?? FileFailure(filePath, ex.Message));
        }
    }

    /// <summary>
    /// Writes the converter's original text back. Called after failed deployments.
    ///
    /// A successful deployment also rewrites the file before its objects are recorded. That
    /// incidental rewrite must not become the object's deployed identity: an unchanged-source
    /// re-run would otherwise report every ETL substatement as changed.
    /// </summary>
    public async Task<Result> RestoreAsync(
        BoundFile bound,
        bool deploymentSucceeded = false)
    {
        // Only files that were actually rewritten carry Original text. The others need neither
        // identity capture nor a restore write.
        if (bound.Original is null)
            return Result.Success();

        // Successful deployments are recorded after their files are restored to converter
        // text. Preserve that converter text as the identity of those embedded labels before
        // returning the file to the project.
        var identityResult = Result.Success();
        if (deploymentSucceeded)
        {
            try
            {
                // The bound text is read back from disk before the restore, so the identity pairs
                // the converter text with exactly what was deployed.
                var rewritten = await fileSystem.File.ReadAllTextAsync(bound.Path, CancellationToken.None);
                await new DeployedOrchestrationSql(fileSystem).WriteAsync(bound.Path, bound.Original, rewritten);
            }
            catch (Exception ex)
            {
                // Without baselines, an unchanged file would make the next deployment
                // recreate work already present in the target.
                logger.LogError(ex, "Could not preserve deployed SQL identity for {Path}", bound.Path);
                identityResult = Result.Failure(
                    FileFailure(
                        bound.Path,
                        $"Could not preserve deployed SQL identity for '{bound.Path}': {ex.Message}. Redeploy before seeding."));
            }
        }

        // Runs even when identity capture failed. That failure is returned only if the restore
        // succeeds, and a restore failure replaces it.
        try
        {
            // CancellationToken.None is used so that a cancelled deployment cannot stop the
            // converter text from being written back.
            await fileSystem.File.WriteAllTextAsync(bound.Path, bound.Original, CancellationToken.None);
            return identityResult;
        }
        catch (Exception ex)
        {
            // The seeder reads this file directly, so a binding left behind would have to be
            // resolved by guesswork when the targets are captured. Surface it rather than hide it.
            logger.LogError(ex, "Could not restore deployment file {Path}", bound.Path);
            return Result.Failure(FileFailure(
                bound.Path,
                $"The original SQL could not be restored and '{bound.Path}' may still contain bound database names: {ex.Message}"));
        }
    }

    internal Result IncludeRestorationFailure(string filePath, Result outcome, Result restoration)
    {
        if (restoration.Ok)
            return outcome;

        // When both fail, the messages are joined under one DEP0005 for this file. When only
        // restoration fails, its error is returned as-is.
        if (!outcome.Ok)
        {
            return Result.Failure(FileFailure(
                filePath,
                outcome.Error?.Message + "; " + restoration.Error?.Message));
        }

        return restoration;
    }

    Error FileFailure(string filePath, string? message)
        => Result.CreateError(
            "DEP0005",
            ("objectName", fileSystem.Path.GetFileName(filePath)),
            ("error", message!));

    /// <summary>Rewrites every selected-database reference and reports one the file does not bind.</summary>
    internal bool TryRewrite(
        string sql,
        string selectedDatabase,
        IReadOnlyDictionary<string, string>? databaseBindings,
        out string rewritten,
        [NotNullWhen(false)] out string? error,
        IReadOnlyDictionary<string, string>? identityBindings = null)
    {
        if (databaseBindings is null)
        {
            // With no database bindings, only identity bindings apply. With neither, the SQL
            // passes through unchanged.
            if (identityBindings is null || identityBindings.Count <= 0)
            {
                rewritten = sql;
                error = null;
                return true;
            }

            var identityPattern = EtlSqlIdentifier.CreateBindingIdentifier(identityBindings.Keys);
            return EtlSqlIdentifier.TryReplace(
                sql,
                identityPattern,
                match => identityBindings[match.Groups["name"].Value],
                out rewritten,
                out error);
        }

        // Identity bindings are applied first, then the database bindings below.
        if (identityBindings is not null && identityBindings.Count > 0)
        {
            if (!EtlSqlIdentifier.TryReplace(
                sql,
                EtlSqlIdentifier.CreateBindingIdentifier(identityBindings.Keys),
                match => identityBindings[match.Groups["name"].Value],
                out var identityBound,
                out error))
            {
                rewritten = sql;
                return false;
            }

            sql = identityBound;
        }

        // AIM_DB is resolved from the bindings and the selected database, then added. If
        // WithAimDatabase gives null, the original bindings are used unchanged.
        var bindings = DatabaseBindingSubstitutor.WithAimDatabase(
            databaseBindings,
            DatabaseGroupResolver.ResolveAimDatabase(DeployTarget.Snowflake, databaseBindings, selectedDatabase))
            ?? databaseBindings;

        // Every token must be bound before anything is replaced, so a file is never left half
        // rewritten. Listing all unbound tokens reports them in one error.
        var unbound = DatabaseBindingSubstitutor.FindUnboundTokens(sql, bindings, DeployTarget.Snowflake);
        if (unbound.Count > 0)
        {
            rewritten = sql;
            error = DatabaseBindingSubstitutor.FormatUnboundTokens(unbound);
            return false;
        }

        // A non-identifier database character (e.g. '-') cannot appear in an unquoted Snowflake
        // identifier, so the binding token is quoted. Package substitution leaves this token alone.
        return EtlSqlIdentifier.TryReplace(
            sql,
            EtlSqlIdentifier.BindingIdentifier,
            match => bindings[match.Groups["name"].Value],
            out rewritten,
            out error);
    }

    internal sealed record BoundFile(string Path, string? Original);
}
