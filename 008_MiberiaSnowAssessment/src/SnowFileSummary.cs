/*
 * Extends an object summary with file-level figures for one file kind and folds untraceable ASTs
 * into the counts. Each untraceable AST adds to the file count, unrecognized elements and parsing
 * errors, and its lines and characters add to the totals. Every rate divides by these enlarged
 * totals. A rate returns 0 when its total is zero or negative, and it is clamped at 0 from below
 * only.
 */
using Miberia.Assessment.AssessmentMode.Model;

namespace Miberia.Snow.Assessment;

public class SnowFileSummary(
    FileExtensions kind,
    int fileCount,
    int notGeneratedFiles,
    double unrecognizedElementsLoc,
    double unrecognizedElements,
    ObjectSummary summary,
    SummarizedUntraceableAst untraceableAst,
    IDictionary<FileExtensions, int> totalConversionErrors) : SnowObjectSummary(summary)
{
    private readonly int fileCount = fileCount;
    private readonly double unrecognizedElementsLoc = unrecognizedElementsLoc;
    private readonly double unrecognizedElements = unrecognizedElements;
    private readonly SummarizedUntraceableAst untraceableAst = untraceableAst;
    private readonly IDictionary<FileExtensions, int> totalConversionErrors = totalConversionErrors;

    const double TotalConversionRate = 1;

    public FileExtensions Kind { get; } = kind;

    /// <summary>
    /// Errors are stored per file kind, and a kind missing from the dictionary gives 0.
    /// </summary>
    public override int ConversionErrors => totalConversionErrors.TryGetValue(Kind, out int result) ? result : 0;

    public double LoCConversionRate
    {
        get
        {
            if (TotalLineCount <= 0)
                return 0;
            // Example: 80 summary lines plus 20 untraceable lines, with 60 converted, gives 60/100
            // = 0.6 and a partial rate of 0.4.
            return Math.Max((double)SuccessConvertedLines / TotalLineCount, 0);
        }
    }

    public double CharacterConversionRate
    {
        get
        {
            if (TotalCharCount <= 0)
                return 0;
            return Math.Max((double)SuccessConvertedCharacters / TotalCharCount, 0);
        }
    }

    /// <summary>
    /// The complement of the full rate, so when there are no characters the full rate is 0 and this
    /// reports 1.
    /// </summary>
    public double PartialCharacterConversionRate => TotalConversionRate - CharacterConversionRate;
    public double PartialLoCConversionRate => TotalConversionRate - LoCConversionRate;

    public double FileConversionRate
    {
        get
        {
            if (FileCount <= 0)
                return 0;
            return Math.Max(GeneratedFiles / (double)FileCount, 0);
        }
    }


    /// <summary>
    /// A fraction, not scaled to 100. Example: a file count of 3 plus 1 untraceable AST, with 1
    /// file not generated, gives 3 generated files, a file rate of 0.75 and 0.25 here.
    /// </summary>
    public double FilesNotGeneratedPercentage
    {
        get
        {
            if (FileCount <= 0)
                return 0;
            return Math.Max(NotGeneratedFiles / (double)FileCount, 0);
        }
    }

    public double UnrecognizedElementsLoc => unrecognizedElementsLoc + untraceableAst.Lines;

    public int FileCount => fileCount + untraceableAst.Count;

    public double UnrecognizedElements => unrecognizedElements + untraceableAst.Count;

    public int GeneratedFiles => fileCount + untraceableAst.Count - NotGeneratedFiles;
    public int NotGeneratedFiles { get; } = notGeneratedFiles;

    public override int TotalLineCount => Summary.TotalLineCount + (int)untraceableAst.Lines;
    public override int TotalCharCount => Summary.TotalCharCount + (int)untraceableAst.Characters;
    public override int ParsingErrors => Summary.ParsingErrors + untraceableAst.Count;
}
