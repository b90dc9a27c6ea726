using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Wordprocessing;

namespace Miberia.Snow.Issues;

/// <summary>
/// Formats issues as code comments and as rows of the DOCX issue tables.
/// Written from its implementation <see cref="EwiFormatter"/> and its callers; the first commit does not hold it.
/// </summary>
public interface IEwiFormatter
{
    string CreateEwiComment(IssueName issue, params object[] args);

    TableRow CreateEwiDocxRow(string format, CustomIssueItem issue, WordprocessingDocument docxFile, string rowColor = "fff");
}
