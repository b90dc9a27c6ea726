// Added: the first commit uses this class (ConversionIssueTicketAggregator builds it, the pivot data
// holds it) but does not hold it; written from its callers.
using System.Collections.Generic;

namespace Miberia.Snow.Assessment.EwiTicketCreation
{
    /// <summary>The conversion issues of one code unit type, ranked by their instances.</summary>
    public class ObjectTypeRanking
    {
        public string CodeUnit { get; set; } = string.Empty;
        public int TotalInstances { get; set; }
        public int ObjectCount { get; set; }
        public List<ConversionIssueEntry> ConversionIssues { get; set; } = new();
    }
}
