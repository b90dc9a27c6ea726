using Snowflake.SnowConvert.Jobs.Orchestrators.CodeDeployment.Models;

namespace Snowflake.SnowConvert.Cli.Commands.TestGen;

/// <summary>
/// Validates a `--database-bindings` file before a generation command opens its connection, so a missing or
/// malformed file fails as a plain error.
/// </summary>
/// <remarks>
/// **The resolved path is what the command threads forward, not the raw text.** A path and a bare name both route
/// through <see cref="Services.CodeDeployment.IDatabaseBindingsFileReader.ResolveSpec"/> here, so a worker re-reads
/// the identical file without knowing how it was spelled.
/// </remarks>
internal static class DatabaseBindingsPreflight
{
    /// <summary>Just the accept/reject answer, for commands that read the file again at run time.</summary>
    internal static Results.Result Validate(
        Services.CodeDeployment.IDatabaseBindingsFileReader reader,
        string? path,
        DeployTarget target = DeployTarget.Source,
        string? projectRoot = null)
    {
        // The resolved file is thrown away; the caller reads it again later.
        var resolvedResult = ResolveFile(reader, path, target, projectRoot);
        return resolvedResult.Ok
            ? Results.Result.Success()
            : Results.Result.Failure(resolvedResult.Error);
    }

    /// <summary>The file path to hand to the orchestrator, or null when no file was given.</summary>
    internal static Results.Result<string?> ResolvePath(
        Services.CodeDeployment.IDatabaseBindingsFileReader reader,
        string? path,
        DeployTarget target = DeployTarget.Source,
        string? projectRoot = null)
    {
        var resolvedResult = ResolveFile(reader, path, target, projectRoot);
        // Data is null when no file was given, so the path passes through as null.
        return !resolvedResult.Ok
            ? Results.Result<string?>.Failure(resolvedResult.Error)
            : Results.Result<string?>.Success(resolvedResult.Data?.Path);
    }

    /// <summary>The resolved file, or null when none was given.</summary>
    internal static Results.Result<ResolvedBindingsFile?> ResolveFile(
        Services.CodeDeployment.IDatabaseBindingsFileReader reader,
        string? spec,
        DeployTarget target,
        string? projectRoot)
    {
        // Null, empty or whitespace means no bindings file was given, which is success with no
        // file, not an error.
        if (string.IsNullOrWhiteSpace(spec))
        {
            return Results.Result<ResolvedBindingsFile?>.Success(null);
        }

        // ResolveSpec turns a bare name into the path it is registered under.
        var pathResult = reader.ResolveSpec(spec!, projectRoot);
        if (!pathResult.Ok)
        {
            return Results.Result<ResolvedBindingsFile?>.Failure(pathResult.Error);
        }

        // Reading here makes a malformed file or a missing target section fail before a connection
        // opens.
        var sectionResult = reader.Read(pathResult.Data!, target);
        if (!sectionResult.Ok)
        {
            return Results.Result<ResolvedBindingsFile?>.Failure(sectionResult.Error);
        }

        // Path holds the resolved location, so later readers reuse it instead of the spec text.
        return Results.Result<ResolvedBindingsFile?>.Success(new ResolvedBindingsFile(pathResult.Data!, sectionResult.Data!));
    }
}

/// <summary>A `--database-bindings` spec, resolved to a path and already read.</summary>
/// <param name="Path">The file the spec named, as a path.</param>
/// <param name="Section">The file's section for the requested target.</param>
internal sealed record ResolvedBindingsFile(string Path, IReadOnlyDictionary<string, string> Section);
