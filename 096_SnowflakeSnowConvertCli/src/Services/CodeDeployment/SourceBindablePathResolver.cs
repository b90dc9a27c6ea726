namespace Snowflake.SnowConvert.Cli.Services.CodeDeployment;

/// <summary>
/// Resolves logical source-relative paths against the artifacts folder's
/// <c>source-bindable/</c> directory (<c>{artifacts}/source-bindable/{relative}</c>),
/// matching the state service's flat per-file copy structure (#885, #891).
/// </summary>
public static class SourceBindablePathResolver
{
    private const string SourceBindableFolder = "source-bindable";

    public static string Resolve(string artifactsPath, string sourceRelativePath)
    {
        // A leading "source/" is removed so both "source/a.sql" and "a.sql" map to the same file
        // under source-bindable.
        var normalized = StripLeadingSourceSegment(sourceRelativePath);

        return Path.Combine(artifactsPath, SourceBindableFolder, normalized);
    }

    private static string StripLeadingSourceSegment(string sourceRelativePath)
    {
        // Backslashes are turned into forward slashes first so the prefix test also matches
        // "source\\a.sql".
        var normalized = sourceRelativePath.Replace('\\', '/');
        const string prefix = "source/";
        // The match ignores case, so "Source/a.sql" is stripped too; only one leading segment is
        // removed.
        return normalized.StartsWith(prefix, StringComparison.OrdinalIgnoreCase)
            ? normalized[prefix.Length..]
            : normalized;
    }
}
