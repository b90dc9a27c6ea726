using Miberia.Assessment.AssessmentMode.Storage;

namespace Miberia.Snow.Assessment;

/// <summary>
/// Represents a key for aggregating code unit summaries in the assessment report.
/// </summary>
public struct CodeUnitSummaryKey
{
    /// <summary>
    /// Gets or sets the name of the top-level code unit.
    /// </summary>
    public string CodeUnit { get; set; }

    /// <summary>
    /// Gets or sets the category of the code unit.
    /// </summary>
    public string CodeUnitCategory { get; set; }

    /// <summary>
    /// Gets or sets the nesting level of the code unit.
    /// This Value Maps directly to <see cref="SourceLanguages.AnsiSql.Store.Enums.RootType"/>.
    /// </summary>
    public string NestingLevel { get; set; }
}

/// <summary>
/// Factory class for creating instances of <see cref="CodeUnitSummaryKey"/>.
/// </summary>
public static class CodeUnitSummaryKeyFactory
{
    /// <summary>
    /// Creates a new <see cref="CodeUnitSummaryKey"/> based on the provided parameters.
    /// </summary>
    /// <param name="codeUnit">The code unit name.</param>
    /// <param name="codeUnitCategory">The category of the code unit.</param>
    /// <param name="nestingLevel">The nesting level of the code unit.</param>
    /// <returns>A new instance of <see cref="CodeUnitSummaryKey"/>.</returns>
    public static CodeUnitSummaryKey CreateKey(string codeUnit, string codeUnitCategory, string nestingLevel) =>
        new()
        {
            CodeUnit = codeUnit,
            CodeUnitCategory = codeUnitCategory,
            NestingLevel = nestingLevel,
        };
}
