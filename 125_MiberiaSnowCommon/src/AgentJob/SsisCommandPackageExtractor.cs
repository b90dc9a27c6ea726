/*
 * Pulls an SSIS package name out of an Agent job step command line. ExtractPackageName tries a
 * /FILE switch, then an /ISSERVER switch, then any bare word ending in .dtsx, and moves on only
 * when a pattern fails or yields no name. ExtractNameFromPath strips folders and the extension,
 * while catalog paths go through ExtractNameFromIsServerPath. UnquoteLiteral stands apart and
 * strips T-SQL literal quoting.
 */
using System;
using System.Text.RegularExpressions;

namespace Miberia.Snow.Common.AgentJob;

public static class SsisCommandPackageExtractor
{
    /// <summary>
    /// A quoted path is captured up to the next double quote; an unquoted path runs to the next
    /// switch, a quote or the end of the command, spaces included.
    /// </summary>
    private static readonly Regex FilePattern = new Regex(
        @"/FILE\s+(?<q>"")?((?(q)[^""]+|[^""]+?(?=\s+/|""|$)))""?",
        RegexOptions.IgnoreCase | RegexOptions.Compiled);

    /// <summary>
    /// Same capture rules as FilePattern, but an optional backslash right after the opening quote
    /// is skipped, so "\SSISDB\Finance\Etl\Daily.dtsx" captures SSISDB\Finance\Etl\Daily.dtsx.
    /// </summary>
    private static readonly Regex IsServerPattern = new Regex(
        @"/ISSERVER\s+(?<q>"")?\\?((?(q)[^""]+|[^""]+?(?=\s+/|""|$)))""?",
        RegexOptions.IgnoreCase | RegexOptions.Compiled);

    /// <summary>
    /// Last resort: the first word-like token ending in .dtsx anywhere in the command, hyphens
    /// allowed after its first character, with no folder part.
    /// </summary>
    private static readonly Regex DtsxFallbackPattern = new Regex(
        @"(\w[\w\-]*\.dtsx)\b",
        RegexOptions.IgnoreCase | RegexOptions.Compiled);

    public static string? ExtractPackageName(string? command)
    {
        if (string.IsNullOrWhiteSpace(command))
        {
            return null;
        }

        // Example: /FILE "C:\pkgs\Load Data.dtsx" /REPORTING E captures C:\pkgs\Load Data.dtsx,
        // which becomes Load Data.
        var match = FilePattern.Match(command);
        if (match.Success)
        {
            var filePath = match.Groups[1].Value;
            var name = ExtractNameFromPath(filePath);
            if (name != null)
            {
                return name;
            }
        }

        match = IsServerPattern.Match(command);
        if (match.Success)
        {
            var isServerPath = match.Groups[1].Value;
            var name = ExtractNameFromIsServerPath(isServerPath);
            if (name != null)
            {
                return name;
            }
        }

        match = DtsxFallbackPattern.Match(command);
        if (match.Success)
        {
            return ExtractNameFromPath(match.Groups[1].Value);
        }

        return null;
    }

    public static string? ExtractNameFromPath(string filePath)
    {
        if (string.IsNullOrWhiteSpace(filePath))
        {
            return null;
        }

        var path = filePath.TrimEnd();
        
        // Take the part after the last path separator
        var lastSlash = Math.Max(path.LastIndexOf('\\'), path.LastIndexOf('/'));

        // Both separator kinds are checked so mixed paths work; with neither present lastSlash is
        // -1 and the whole trimmed string is kept.
        var fileName = lastSlash >= 0 ? path.Substring(lastSlash + 1) : path;
        
        // Remove .dtsx extension
        if (fileName.EndsWith(".dtsx", StringComparison.OrdinalIgnoreCase))
        {
            fileName = fileName.Substring(0, fileName.Length - ".dtsx".Length);
        }

        // A path ending in a separator, or a bare name such as C:\pkgs\.dtsx, leaves an empty name
        // and returns null, so the caller goes on to the next pattern.
        return string.IsNullOrWhiteSpace(fileName) ? null : fileName;
    }

    public static string? UnquoteLiteral(string? value)
    {
        if (value == null)
        {
            return null;
        }

        var result = value;
        
        // Remove N prefix if present
        if (result.StartsWith("N'", StringComparison.OrdinalIgnoreCase))
        {
            // Only the N is dropped here, so N'abc' becomes 'abc' and then abc below.
            result = result.Substring(1);
        }

        // Remove surrounding quotes
        if (result.Length >= 2 && result[0] == '\'' && result[result.Length - 1] == '\'')
        {
            return result.Substring(1, result.Length - 2);
        }

        return value;
    }

    private static string? ExtractNameFromIsServerPath(string isServerPath)
    {
        if (string.IsNullOrWhiteSpace(isServerPath))
        {
            return null;
        }

        // ISServer path is like SSISDB\package_folder\package_name.dtsx or just package_name.dtsx
        var parts = isServerPath.TrimEnd().Split('\\', StringSplitOptions.RemoveEmptyEntries);
        // Split dropped empty entries, so a path made only of backslashes leaves no parts.
        if (parts.Length == 0)
        {
            return null;
        }

        // Only backslashes separate here, so a forward slash stays inside the returned name.
        var fileName = parts[parts.Length - 1];
        
        // Remove .dtsx extension
        if (fileName.EndsWith(".dtsx", StringComparison.OrdinalIgnoreCase))
        {
            fileName = fileName.Substring(0, fileName.Length - ".dtsx".Length);
        }

        return string.IsNullOrWhiteSpace(fileName) ? null : fileName;
    }
}
