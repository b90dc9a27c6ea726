/*
 * Stores how many lines of one LineKind a file has, keyed by the file ID.
 */
using Miberia.Common.Contracts.AssessmentModel.Enums;

namespace Miberia.Common.Contracts.AssessmentModel.Models;

public class LineCountsEntry
{
    public LineCountsEntry(string fileId, LineKind lineKind, int count)
    {
        FileId = fileId;
        LineKind = lineKind;
        Count = count;
    }
    
    public string FileId { get; }
    public LineKind LineKind { get; }
    public int Count { get; }
}
