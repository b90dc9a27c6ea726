/*
 * Gathers run-wide figures for the report: unrecognized elements and their lines, total lines of
 * code, and strings for the versions, date, run id and elapsed time. An unrecognized element can
 * be added either from an AST node with its report context or as a plain line count for an
 * extension kind.
 */
using Zenletia.Common.AST;
using Miberia.Assessment.AssessmentMode.Interfaces;
using Miberia.Snow.Assessment.AssessmentMode.Model.DynamicTableModels;

namespace Miberia.Snow.Assessment;

public interface IAssessmentOverallCalculator
{
    int UnrecognizedElements { get; }
    int UnrecognizedElementsLoc { get; }
    bool Preprocessed { get; }
    string CoreVersion { get; }
    string AppVersion { get; }
    string Date { get; }
    string RunId { get; }
    string ElapsedTime { get; }
    long ConversionSpeed { get; }
    int TotalLinesOfCode { get; }

    void AddUnrecognizedElement(ICompound node, ISnowReportContext ctx);
    void AddUnrecognizedElement(int linesOfCode, FileExtensions fileExtension);
    (int, int)? AddLinesOfCode(IAstSource source);
    void AddLinesOfCode(string itemName, int linesIncludingComments, int reportableLines);
}
