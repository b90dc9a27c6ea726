using Snowflake.SnowConvert.Cli.Services.Profiles;
using Snowflake.SnowConvert.Results;

namespace Snowflake.SnowConvert.Cli.Infrastructure.Hosting;

/// <summary>
/// Translates <c>--profile &lt;name&gt;</c> into native connection args before
/// host build, so command and service constructors still see normal resolved
/// values.
/// </summary>
internal static class ProfileArgsExpander
{
    /// <summary>
    /// Connection flags injected by <see cref="Expand"/>.
    /// Read by ProfileConnectionApplicator to guard against cross-scope double-resolution.
    /// Not thread-safe.
    /// </summary>
    internal static IReadOnlyCollection<string> InjectedConnectionFlags { get; private set; } = Array.Empty<string>();

    /// <summary>
    /// Clears the record left by a previous Expand so a later Apply in the same process does not
    /// skip applying the profile.
    /// </summary>
    internal static void ResetInjectedConnectionFlags() => InjectedConnectionFlags = Array.Empty<string>();

    public static Result<string[]> Expand(
        string[] args,
        string profileName,
        string? projectRoot,
        IProfileService profiles)
    {
        if (string.IsNullOrWhiteSpace(profileName))
        {
            return Result<string[]>.Success(args);
        }

        // Rejected before the profile is resolved, so an explicit -c/-s together with --profile
        // fails even when the profile has no connections to inject.
        if (HasConnectionFlag(args))
        {
            return Result<string[]>.Failure("PFL0010");
        }

        var resolved = profiles.ResolveActiveProfile(projectRoot, profileName);

        if (!resolved.Ok)
        {
            return Result<string[]>.Failure(resolved.Error!);
        }

        if (resolved.Data is null)
        {
            return Result<string[]>.Failure("PFL0001", ("name", profileName));
        }

        // Injected flags are appended after the user's args, so the original order and values are
        // kept.
        var expanded = new List<string>(args);
        // Only names actually injected here are recorded.
        var injected = new List<string>(5);

        var snowflake = resolved.Data.Profile.SnowflakeConnection;

        if (!string.IsNullOrWhiteSpace(snowflake))
        {
            expanded.Add("--connection");
            expanded.Add(snowflake);
            // Both short and long names are recorded, so a check against either spelling sees the
            // flag as injected.
            injected.Add("-c");
            injected.Add("--connection");
        }

        var source = resolved.Data.Profile.SourceConnection;

        if (!string.IsNullOrWhiteSpace(source))
        {
            expanded.Add("--source-connection");
            expanded.Add(source);
            injected.Add("-s");
            injected.Add("--source-connection");
        }

        var bindings = resolved.Data.Profile.DatabaseBindings;

        if (!string.IsNullOrWhiteSpace(bindings))
        {
            // Only checked when the profile actually has bindings; an explicit --database-bindings
            // is otherwise left alone.
            if (HasBindingsFlag(args))
            {
                return Result<string[]>.Failure("PFL0011");
            }

            expanded.Add("--database-bindings");
            expanded.Add(ResolveBindingsPath(bindings, projectRoot));
            injected.Add("--database-bindings");
        }

        // Assigned only on success, so a failed expansion leaves the previous value in place. An
        // empty list here means nothing was injected, and Apply will still run.
        InjectedConnectionFlags = injected;

        return Result<string[]>.Success(expanded.ToArray());
    }

    // Resolves the stored bindings path against the running project: rooted paths are
    // normalized as-is, relative ones against the project root (or cwd when no project
    // is in play).
    internal static string ResolveBindingsPath(string path, string? projectRoot)
    {
        if (Path.IsPathRooted(path))
        {
            return Path.GetFullPath(path);
        }

        return string.IsNullOrEmpty(projectRoot)
            ? Path.GetFullPath(path)
            : Path.GetFullPath(path, projectRoot);
    }

    // Inverse of ResolveBindingsPath for storage: the portable project-relative
    // form (forward slashes) when the file lives under the root, absolute otherwise.
    internal static string ToStoredBindingsPath(string resolvedPath, string projectRoot)
    {
        // Example: root "/p" and "/p/cfg/b.json" give "cfg/b.json"; "/q/b.json" gives
        // "../q/b.json", which counts as outside and is returned absolute.
        var relative = Path.GetRelativePath(Path.GetFullPath(projectRoot), resolvedPath);

        // A relative result that starts with ".." climbs above the root, and a rooted one means
        // another drive, so neither can be stored portably.
        var outsideRoot = Path.IsPathRooted(relative)
            || relative == ".."
            || relative.StartsWith(".." + Path.DirectorySeparatorChar, StringComparison.Ordinal)
            || relative.StartsWith(".." + Path.AltDirectorySeparatorChar, StringComparison.Ordinal);

        return outsideRoot
            ? resolvedPath
            : relative.Replace('\\', '/');
    }

    internal static bool HasConnectionFlag(string[] args)
    {
        foreach (var arg in args)
        {
            // Matching ignores case and covers both "flag value" and "flag=value" forms.
            if (
                arg.Equals("-c", StringComparison.OrdinalIgnoreCase)
                || arg.Equals("--connection", StringComparison.OrdinalIgnoreCase)
                || arg.Equals("-s", StringComparison.OrdinalIgnoreCase)
                || arg.Equals("--source-connection", StringComparison.OrdinalIgnoreCase)
                || arg.StartsWith("--connection=", StringComparison.OrdinalIgnoreCase)
                || arg.StartsWith("--source-connection=", StringComparison.OrdinalIgnoreCase)
                || arg.StartsWith("-c=", StringComparison.OrdinalIgnoreCase)
                || arg.StartsWith("-s=", StringComparison.OrdinalIgnoreCase)
            )
            {
                return true;
            }
        }

        return false;
    }

    // Only the long form is checked for bindings.
    internal static bool HasBindingsFlag(string[] args)
    {
        const string flag = "--database-bindings";

        foreach (var arg in args)
        {
            if (arg.Equals(flag, StringComparison.OrdinalIgnoreCase)
                || arg.StartsWith(flag + "=", StringComparison.OrdinalIgnoreCase))
            {
                return true;
            }
        }

        return false;
    }
}
