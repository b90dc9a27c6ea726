using Snowflake.SnowConvert.Dsx.AST;
using Snowflake.SnowConvert.EtlToDbt.DataStage.Connectors;
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;

namespace Snowflake.SnowConvert.EtlToDbt.DataStage.DataSets;

/// <summary>
/// Canonical dataset-file path handling: builds the source identity of a dataset path
/// after parameter substitution and normalization, and derives its model name. A path
/// that resolves empty, or whose last component is a bare #token#, has no identity.
/// </summary>
public static class DsxDataSetPath
{
    private static readonly Regex BareTokenRegex = new(@"^#[^#]+#$", RegexOptions.Compiled);

    /// <summary>
    /// Resolved, normalized, upper-cased identity; empty when there is none.
    /// </summary>
    public static string BuildIdentity(
        string rawPath,
        DsxJob job,
        IReadOnlyDictionary<string, DsxParameterSet> parameterSets)
    {
        var resolved = Resolve(rawPath, job, parameterSets);
        if (string.IsNullOrWhiteSpace(resolved))
        {
            return string.Empty;
        }

        // Normalizing before the token check means "dir\#P#\" is seen with "#P#" as its last
        // component.
        var normalized = Normalize(resolved);
        if (IsBareTokenFileComponent(normalized))
        {
            return string.Empty;
        }

        // Upper-casing makes paths differing only in case or slash style share one identity.
        return normalized.ToUpperInvariant();
    }

    /// <summary>
    /// Model name from the resolved path's file name with a known dataset extension
    /// removed, sanitized; falls back to the stage name when that is empty. A bare
    /// #token# file name yields the stage name plus the token as parameter name.
    /// </summary>
    public static DsxDataSetName DeriveName(
        string rawPath,
        string stageName,
        DsxJob job,
        IReadOnlyDictionary<string, DsxParameterSet> parameterSets)
    {
        var normalized = Normalize(Resolve(rawPath, job, parameterSets));
        // With no slash, LastIndexOf returns -1, so the whole path is the base name.
        var basename = normalized[(normalized.LastIndexOf('/') + 1)..].Trim();

        if (basename.Length == 0)
        {
            // An empty resolved path, or one that normalizes to "/", leaves no file name, so the
            // stage name is used.
            return new DsxDataSetName(DsxStagingModelNames.Sanitize(stageName), null);
        }

        if (BareTokenRegex.IsMatch(basename))
        {
            // Reference-only: the token text becomes the parameter name.
            var reference = basename.Trim('#');
            // For example a file name "#DSFile#" gives the parameter name "DSFile" and the
            // sanitized stage name as model name.
            return new DsxDataSetName(DsxStagingModelNames.Sanitize(stageName), reference);
        }

        // Remove the first matching dataset extension.
        foreach (var extension in DsxRecordWellKnownValues.DataSetPathExtensions)
        {
            if (basename.EndsWith(extension, StringComparison.OrdinalIgnoreCase))
            {
                // Only the first matching extension in the list is removed, so "a.ds.ds" loses one
                // suffix. List order decides which applies when one extension ends another.
                basename = basename[..^extension.Length];
                break;
            }
        }

        if (basename.Length == 0)
        {
            // A file name that was only an extension, such as ".ds", falls back to the stage name.
            return new DsxDataSetName(DsxStagingModelNames.Sanitize(stageName), null);
        }

        return new DsxDataSetName(DsxStagingModelNames.Sanitize(basename), null);
    }

    /// <summary>
    /// True when the last path component is a bare #token#.
    /// </summary>
    private static bool IsBareTokenFileComponent(string normalizedPath)
    {
        var last = normalizedPath[(normalizedPath.LastIndexOf('/') + 1)..].Trim();
        return BareTokenRegex.IsMatch(last);
    }

    /// <summary>
    /// Trims the path, turns backslashes into forward slashes, collapses repeated
    /// slashes and drops trailing slashes.
    /// </summary>
    private static string Normalize(string? path)
    {
        if (string.IsNullOrWhiteSpace(path))
        {
            return string.Empty;
        }

        var builder = new StringBuilder(path.Length);
        var trimmed = path.Trim();
        for (var i = 0; i < trimmed.Length; i++)
        {
            var current = trimmed[i];
            if (current == '\\')
            {
                current = '/';
            }

            // Checking the builder rather than the input collapses mixed runs such as "\/" into
            // one slash.
            if (current == '/' && builder.Length > 0 && builder[^1] == '/')
            {
                continue;
            }

            builder.Append(current);
        }

        // Length > 1 keeps a lone root "/" rather than emptying it.
        while (builder.Length > 1 && builder[^1] == '/')
        {
            builder.Length--;
        }

        return builder.ToString();
    }

    /// <summary>
    /// Only the substituted text is kept; the rest of the resolver's result is discarded.
    /// </summary>
    private static string Resolve(
        string rawPath,
        DsxJob job,
        IReadOnlyDictionary<string, DsxParameterSet> parameterSets)
        => DsxJobParameterResolver.SubstituteDefaults(rawPath, job, parameterSets).Item1;
}
