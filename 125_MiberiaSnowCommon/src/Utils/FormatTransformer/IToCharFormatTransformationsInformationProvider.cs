using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Miberia.AnsiSql.AST;

namespace Miberia.Snow.Common.Utils.FormatTransformer;

/// <summary>
/// Extends the mask provider with the data needed to emit function calls for elements with no
/// direct mapping.
/// </summary>
public interface IToCharFormatTransformationsInformationProvider : IFormatTransformationsInformationProvider
{
    /// <summary>
    /// Shared empty defaults, case-insensitive like overriding maps are expected to be, so
    /// providers without padding or inline mappings need no override.
    /// </summary>
    private static Dictionary<string, FormatElementPadding> EmptyFormatElementResultPadding { get; } = new(StringComparer.OrdinalIgnoreCase);
    private static Dictionary<string, Func<SqlExpr, SqlExpr>> EmptyFormatElementsToInlineMappings { get; } = new(StringComparer.OrdinalIgnoreCase);
    private static Dictionary<string, Func<SqlExpr, string, SqlExpr>> EmptyCaseSensitiveFormatElementsToInlineMappings { get; } = new(StringComparer.OrdinalIgnoreCase);

    public HashSet<string> CaseSensitiveFormatElements { get; }
    public HashSet<string> VariableLengthResultUDFs { get; }
    public Dictionary<string, int> SpecificFormatVariableLengthResultUDFs { get; }
    public Dictionary<string, string> FormatElementsToFunctionMappings { get; }
    /// <summary>
    /// Element keys must match the upper-cased, whitespace-free mask elements produced by the
    /// transformer.
    /// </summary>
    public Dictionary<string, FormatElementPadding> FormatElementResultPadding => EmptyFormatElementResultPadding;

    /// <summary>
    /// Direct SQL expression mappings that avoid UDF indirection for better performance.
    /// When a format element has an entry here, we generate the SQL expression directly instead of calling a UDF.
    /// </summary>
    public Dictionary<string, Func<SqlExpr, SqlExpr>> FormatElementsToInlineMappings => EmptyFormatElementsToInlineMappings;

    /// <summary>
    /// Case-sensitive SQL expression mappings that avoid UDF indirection for better performance.
    /// </summary>
    public Dictionary<string, Func<SqlExpr, string, SqlExpr>> CaseSensitiveFormatElementsToInlineMappings =>
        EmptyCaseSensitiveFormatElementsToInlineMappings;

    /// <summary>
    /// May be null; then every section is handled by TO_CHAR or direct mapping.
    /// </summary>
    public Regex FormatElementsToFunctionMappingsRegex { get; }
    public IFormatTransformationsInformationProvider FormatPhraseInformationProvider { get; }


    public string GetCaseSensitiveFormatElementResultCase(string formatElement);
}
