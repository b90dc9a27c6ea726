/*
 * Summary of one top-level object type that carries its type, file kind and category. It can
 * replace the line total and looks up its conversion errors by file kind and name.
 */
using Miberia.Assessment.AssessmentMode.Model;
using Miberia.Common.Contracts.AssessmentModel.Enums;

namespace Miberia.Snow.Assessment;

public class SnowTopLevelObjectSummary : SnowObjectSummary
{
    private readonly int totalLineCount;
    private readonly IDictionary<(FileKind, string), int> conversionErrors;

    public SnowTopLevelObjectSummary(TopLevelType topLevelType, FileKind fileClassification, TopLevelCategory topLevelCategory, int totalLineCount, ObjectSummary summary, IDictionary<(FileKind, string), int> conversionErrors) : base(summary)
    {
        TopLevelType = topLevelType;
        FileKind = fileClassification;
        Category = topLevelCategory;
        this.totalLineCount = totalLineCount;
        this.conversionErrors = conversionErrors;
    }

    /// <summary>
    /// Keyed by the file kind and the summary's name, the same value Name returns; a pair missing
    /// from the table gives 0.
    /// </summary>
    public override int ConversionErrors => conversionErrors.TryGetValue((FileKind, Summary.GetName()), out int result) ? result : 0;

    public TopLevelType TopLevelType { get; private set; }
    public FileKind FileKind { get; private set; }
    public TopLevelCategory Category { get; private set; }
    /// <summary>
    /// Zero falls back to the wrapped summary's count, and NotConvertedLines then uses that count
    /// as well.
    /// </summary>
    public override int TotalLineCount => totalLineCount == 0 ? base.TotalLineCount : totalLineCount;
}
