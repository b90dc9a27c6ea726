using System;
using System.IO;
using System.Text.RegularExpressions;

namespace Snowflake.SnowConvert.Assessment.Services.ConversionIssues;

/// <summary>
/// Builds the source-code sample for the source package an ETL-origin issue came from.
/// </summary>
public static partial class EtlPackageSample
{
    /// <summary>The source packages folder under the project root.</summary>
    public const string PackageFolder = "packages";

    /// <summary>Informatica source packages carry this extension.</summary>
    public const string InformaticaPackageExtension = ".xml";

    /// <summary>SSIS source packages carry this extension.</summary>
    public const string SsisPackageExtension = ".dtsx";

    /// <summary>
    /// Both tokens are matched case-insensitively, while the quoted variable and component names
    /// are matched ordinally.
    /// </summary>
    private const string SsisObjectNameToken = "ObjectName";
    private const string SsisVariableValueToken = "VariableValue";

    /// <summary>
    /// Extracts the source sample for an ETL-origin assessment issue: when the converted
    /// block names a user variable near the issue's line, the SOURCE package's matching
    /// user-variable declaration block is sampled. Otherwise falls back to the source line
    /// naming the converted block's <c>Start block '&lt;name&gt;'</c> component.
    /// </summary>
    /// <param name="converted">The converted block text (before the issue's marker line).</param>
    /// <param name="source">The source package file's full content.</param>
    /// <param name="description">The issue description — anchors the user-variable scan.</param>
    public static (string? Component, string? Sample) Extract(string converted, string? source, string description)
    {
        // The component is worked out even when the variable lookup later wins, so the caller
        // still gets a block name.
        string? component = ComponentAbove(converted, description);
        string[] srcLines = (source ?? "").Split('\n');
        // The variable declaration is tried first; the component line is only the fallback.
        int index = IndexOfSsisVariable(srcLines, converted, description);
        if (index < 0) index = IndexOfComponent(srcLines, component);
        // When neither lookup finds anything, the window starts at the first source line rather
        // than failing.
        index = Math.Max(0, index);
        return (component, CodeExcerpt.Window(srcLines, index));
    }

    /// <summary>True when <paramref name="path"/> names an ETL source package
    /// (Informatica <c>.xml</c> or SSIS <c>.dtsx</c>).</summary>
    public static bool IsPackagePath(string? path)
    {
        string ext = Path.GetExtension(path ?? "");
        return ext.Equals(InformaticaPackageExtension, StringComparison.OrdinalIgnoreCase)
            || ext.Equals(SsisPackageExtension, StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>First source line naming the component as a quoted name token (its last
    /// segment), or -1 when absent.</summary>
    private static int IndexOfComponent(string[] lines, string? component)
    {
        if (string.IsNullOrEmpty(component)) return -1;
        // Only the text after the last dot is searched for, e.g. "Package.Data Flow.Lookup" looks
        // for "\"Lookup\"".
        int last = component!.LastIndexOf('.');
        string name = component.Substring(last + 1);
        // A component ending in a dot leaves an empty name, which would match any "\"\"" in the
        // source, so it is rejected.
        if (name.Length == 0) return -1;
        string token = "\"" + name + "\"";
        for (int i = 0; i < lines.Length; i++)
        {
            if (lines[i].Contains(token, StringComparison.Ordinal)) return i;
        }
        return -1;
    }

    /// <summary>
    /// SSIS only: locates the issue variable's user-variable declaration block
    /// (<c>ObjectName: "User_&lt;name&gt;"</c> followed by its <c>VariableValue</c>).
    /// Returns -1 when unavailable.
    /// </summary>
    private static int IndexOfSsisVariable(string[] lines, string converted, string description)
    {
        // The captured name already omits the "User_" prefix, e.g. "User_SQL_QUERY_BUILDING_3"
        // gives "SQL_QUERY_BUILDING_3", and it is quoted as-is.
        string? user = UserVariableName(converted, description);
        if (string.IsNullOrEmpty(user)) return -1;
        string token = "\"" + user + "\"";
        for (int i = 0; i < lines.Length; i++)
        {
            if (!lines[i].Contains(SsisObjectNameToken, StringComparison.OrdinalIgnoreCase)
                || !lines[i].Contains(token, StringComparison.Ordinal))
            {
                continue;
            }
            // DTSX element order puts Expression/EvaluateAsExpression/Namespace/Value
            // between ObjectName and VariableValue; the nearest following VariableValue
            // is still within this declaration block, not the package's first variable.
            for (int j = i; j < Math.Min(i + 8, lines.Length); j++)
            {
                if (lines[j].Contains(SsisVariableValueToken, StringComparison.OrdinalIgnoreCase))
                    return j;
            }
            // If no VariableValue is close enough, the declaration's ObjectName line still anchors
            // the sample.
            return i;
        }
        return -1;
    }

    /// <summary>The first user variable named within two lines of the converted line
    /// carrying the issue description (or anywhere in the converted text when the
    /// description is not found), e.g. <c>User_SQL_QUERY_BUILDING_3</c>. Null when none.</summary>
    private static string? UserVariableName(string converted, string? description)
    {
        if (string.IsNullOrEmpty(converted)) return null;
        string[] lines = converted.Split('\n');
        int titleLine = -1;
        for (int i = 0; i < lines.Length; i++)
        {
            if (!string.IsNullOrEmpty(description)
                && lines[i].Contains(description!, StringComparison.Ordinal))
            {
                titleLine = i;
                break;
            }
        }
        // With the description found on line 10, lines 8 to 12 are scanned; near the top or bottom
        // the range is clamped to the text.
        int lo = titleLine < 0 ? 0 : Math.Max(0, titleLine - 2);
        // If the description is not found, the whole converted text is scanned and the first user
        // variable wins.
        int hi = titleLine < 0 ? lines.Length - 1 : Math.Min(lines.Length - 1, titleLine + 2);
        for (int i = lo; i <= hi; i++)
        {
            Match m = UserVariable().Match(lines[i]);
            if (m.Success) return m.Groups[1].Value;
        }
        return null;
    }

    [GeneratedRegex("\"User_([^\"]+)\"", RegexOptions.CultureInvariant)]
    private static partial Regex UserVariable();

    /// <summary>Name of the converted component block the issue belongs to:
    /// the last <c>Start block '&lt;name&gt;'</c> at or before the issue's title line. Null when
    /// no such block is found.</summary>
    private static string? ComponentAbove(string converted, string description)
    {
        if (string.IsNullOrEmpty(converted) || string.IsNullOrEmpty(description)) return null;
        string[] lines = converted.Split('\n');
        int titleLine = -1;
        for (int i = 0; i < lines.Length; i++)
        {
            // Only the first line containing the description counts, so a repeated description
            // anchors at its earliest occurrence.
            if (lines[i].Contains(description, StringComparison.Ordinal)) { titleLine = i; break; }
        }
        if (titleLine < 0) return null;
        // Search THROUGH the title line: the title line can carry the block's own Start.
        for (int i = titleLine; i >= 0; i--)
        {
            Match m = StartBlock().Match(lines[i]);
            if (m.Success)
            {
                // An empty or all-space quoted name gives null, the same as finding no block at
                // all.
                string found = m.Groups[1].Value.Trim();
                return found.Length == 0 ? null : found;
            }
        }
        return null;
    }

    /// <summary>
    /// The pattern is not anchored, so a "---- Start block '...'" inside a longer line still
    /// matches.
    /// </summary>
    [GeneratedRegex("----\\s*Start block\\s+'([^']*)'", RegexOptions.CultureInvariant)]
    private static partial Regex StartBlock();
}
