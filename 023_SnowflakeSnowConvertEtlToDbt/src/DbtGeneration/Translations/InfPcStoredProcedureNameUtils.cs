// Written from its callers (no file of the first commit holds it): InfPcNonAstLineageEmitter splits a Stored
// Procedure transformation's call text into its name parts; only the members the built callers use.
using System.Text.RegularExpressions;

namespace Snowflake.SnowConvert.EtlToDbt.DbtGeneration.Translations;

public static class InfPcStoredProcedureNameUtils
{
    /// <summary>The leading EXEC/EXECUTE/CALL keyword of a call text, with the blanks after it.</summary>
    public static readonly Regex ExecPrefixRegex = new(@"^\s*(EXECUTE|EXEC|CALL)\s+", RegexOptions.IgnoreCase | RegexOptions.Compiled);

    /// <summary>
    /// "EXEC db.dbo.p(:a, 1)" gives (dbo, p, db.dbo.p, db): the name ends at the first '(' or blank, its
    /// dot-separated parts lose [] and "" delimiters, and parts the text does not carry are null.
    /// </summary>
    public static (string? SchemaName, string? ProcedureName, string? ProcedureFullName, string? DatabaseName) ExtractProcedureNameParts(string callText)
    {
        var text = ExecPrefixRegex.Replace(callText ?? string.Empty, string.Empty).Trim();
        var end = text.IndexOfAny(new[] { '(', ' ', '\t', '\r', '\n', ';' });
        var name = end < 0 ? text : text[..end];
        var parts = name.Split('.').Select(part => part.Trim().Trim('[', ']', '"')).ToArray();
        if (parts.Length == 0 || parts.Any(string.IsNullOrEmpty))
        {
            return (null, null, null, null);
        }

        var procedure = parts[^1];
        var schema = parts.Length >= 2 ? parts[^2] : null;
        var database = parts.Length >= 3 ? parts[^3] : null;
        return (schema, procedure, string.Join(".", parts.TakeLast(3)), database);
    }
}
